/// <summary>
/// The three difficulty levels, from easiest to hardest.
/// </summary>
public enum DifficultyValue { EASY, NORMAL, HARD }
