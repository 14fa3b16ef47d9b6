using Indiefreaks.Xna.Core;

namespace Paper_Rock_Scissors
{
    public class PleaseWaitGameState : LoadingGameState
    {
        public PleaseWaitGameState(string name, Application application) : base(name, application)
        {
        }

        public override void Initialize()
        {
            // The spinning loading screen is the only layer shown while this loading state runs.
            AddLayer(new PleaseWaitLayer());
        }
    }
}
