/// <summary>
/// Difficulty of a run; each has its own level progress and high-score table.
/// </summary>
public enum Level_Difficult
{
    Easy,
    Normal,
    Hard
}
