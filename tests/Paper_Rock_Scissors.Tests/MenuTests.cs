using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using static Paper_Rock_Scissors.Tests.GameHost;

namespace Paper_Rock_Scissors.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartShowsPressStartAndBackExits()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object menu = host.State;
                Assert.IsType<MenuMainGameState>(menu);
                Assert.True(Visible(menu, "_pressStartLayer"));
                Assert.False(Visible(menu, "_topMenu"));

                host.Hold(pad, Back, true);
                host.WaitEnded();
            }
        }
    }
}
