/*
 * Entry point that creates the game, runs its loop, then disposes it.
 */
using System;

namespace Paper_Rock_Scissors
{
    public static class Boot
    {
        [STAThread]
        public static void Main()
        {
            using (var game = new Paper_Rock_Scissors())
                game.Run();
        }
    }
}
