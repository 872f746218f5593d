/// <summary>
/// Type of a LEVELUP achievement or daily task.
/// </summary>
public enum LevelUp
{
    CHAR = 1,
    WEAPON = 2,
    INNATE = 3,
    SKILL = 4,
}
