using Indiefreaks.Xna.Core;
using Microsoft.Xna.Framework;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// First state of the game: its first update loads the title menu behind the splash screen.
    /// </summary>
    public class IntroductionGameState : GameState
    {
        public IntroductionGameState(Application application) : base("Introduction", application)
        {
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Application.LoadGameState(new MenuMainGameState(Application, true), new PleaseWaitGameStateToMenu("Please Wait", Application));
        }
    }
}
