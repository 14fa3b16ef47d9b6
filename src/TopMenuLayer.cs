using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// Top menu under the title: 0 one player, 1 two player, 2 options, 3 credits. In trial mode the
    /// two player entry is greyed, since the menu skips it.
    /// </summary>
    public class TopMenuLayer : MenuLayer
    {
        public TopMenuLayer()
            : base(null, "One Player", "Two Player", "Options", "Credits")
        {
        }

        protected override Color EntryColor(int index)
        {
            if (index == 1 && Guide.IsTrialMode) return Color.Gray;
            return base.EntryColor(index);
        }
    }
}
