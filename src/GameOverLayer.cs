namespace Paper_Rock_Scissors
{
    /// <summary>
    /// Game over message and menu: 0 rematch, 1 main menu.
    /// </summary>
    public class GameOverLayer : MenuLayer
    {
        /// <summary>
        /// Indexed by SetWinIndex: 0 you lose, 1 you win, 2 player 1 wins, 3 player 2 wins.
        /// </summary>
        private static readonly string[] Messages = new string[] { "You Lose", "You Win", "Player 1 Wins", "Player 2 Wins" };

        public GameOverLayer(int player1Index, int player2Index)
            : base(Messages[0], "Rematch", "Main Menu")
        {
        }

        public int SetWinIndex { set { Title = Messages[value]; } }
    }
}
