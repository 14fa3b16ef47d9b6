namespace Paper_Rock_Scissors
{
    /// <summary>
    /// Difficulty of the computer player: 0 easy, 1 medium, 2 hard.
    /// </summary>
    public class DifficultyLayer : MenuLayer
    {
        public DifficultyLayer()
            : base("Difficulty", "Easy", "Medium", "Hard")
        {
        }
    }
}
