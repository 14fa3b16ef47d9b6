using System;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// The rules of a round and the computer player. Choices are 0 rock, 1 paper, 2 scissors: paper
    /// beats rock, scissors beat paper and rock beats scissors.
    /// </summary>
    public class AiPlayer
    {
        /// <summary>
        /// How often the computer picks what beats the player, by difficulty: easy below chance (a
        /// third), medium at chance, hard above.
        /// </summary>
        private static readonly double[] CounterChance = new double[] { 1.0 / 6.0, 1.0 / 3.0, 1.0 / 2.0 };

        private static Random _random = new Random();
        private int _difficulty;

        public AiPlayer(int difficulty)
        {
            _difficulty = difficulty;
        }

        /// <summary>
        /// 1 when player one wins, 2 when player two wins, 0 on a tie.
        /// </summary>
        public int Winner(int player1Selection, int player2Selection)
        {
            if (player1Selection == player2Selection) return 0;
            return player1Selection == Beats(player2Selection) ? 1 : 2;
        }

        /// <summary>
        /// The computer's pick against the player's.
        /// </summary>
        public int AiChoice(int player1Selection)
        {
            int counter = Beats(player1Selection);
            if (_random.NextDouble() < CounterChance[_difficulty]) return counter;
            // Otherwise one of the other two, equally likely.
            return (counter + 1 + _random.Next(2)) % 3;
        }

        /// <summary>
        /// The choice that beats the given one.
        /// </summary>
        private static int Beats(int choice)
        {
            return (choice + 1) % 3;
        }
    }
}
