/*
 * Application subclass that names the window, roots content at "Content", and starts in the
 * introduction state.
 */
using Indiefreaks.Xna.Core;

namespace Paper_Rock_Scissors
{
    public class Paper_Rock_Scissors : Application
    {
        public static bool DEBUG = false;
        public Paper_Rock_Scissors()
            : base("Avatar's Rock Paper Scissors", "Content")
        {
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            base.Initialize();
            // The first state is loaded only after base initialization has run.
            LoadGameState(new IntroductionGameState(this));
        }
    }
}
