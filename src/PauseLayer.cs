using Microsoft.Xna.Framework.Media;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// Pause menu drawn over the pause panel: 0 music volume, shown as a whole percentage, and 1 main
    /// menu.
    /// </summary>
    public class PauseLayer : MenuLayer
    {
        public PauseLayer()
            : base("Paused", "Music Volume: ", "Main Menu")
        {
        }

        protected override string EntryText(int index)
        {
            if (index == 0) return base.EntryText(index) + (int)System.Math.Round(100f * MediaPlayer.Volume);
            return base.EntryText(index);
        }
    }
}
