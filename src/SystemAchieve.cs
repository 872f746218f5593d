/// <summary>
/// Type of a SYSTEM achievement or daily task.
/// </summary>
public enum SystemAchieve
{
    BATTLE_TIME = 1,
}
