/// <summary>
/// Type of a MERCHANDIZE achievement or daily task.
/// </summary>
public enum Merchan
{
    GET_GOLD = 1,
    GET_WEAPON = 2,
    UNLOCK_CHAR = 3,
}
