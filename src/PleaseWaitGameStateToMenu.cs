/*
 * Loading state that shows the title splash layer while the next state loads; completion handling
 * is left to the base class.
 */
using System;
using Indiefreaks.Xna.Core;

namespace Paper_Rock_Scissors
{
    public class PleaseWaitGameStateToMenu : LoadingGameState
    {
        public PleaseWaitGameStateToMenu(string name, Application application) : base(name, application)
        {
        }

        public override void Initialize()
        {
            AddLayer(new CytaRaTitleLayer());

        }

        protected override void OnGameStateLoadingCompleted(object sender, EventArgs e)
        {
            base.OnGameStateLoadingCompleted(sender, e);
        }
    }
}
