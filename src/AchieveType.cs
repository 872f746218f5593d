/// <summary>
/// MainType column of the Achievement and DailyTask tables; 2 is the map-clear kind, tested by number.
/// </summary>
public enum AchieveType
{
    BATTLE = 1,
    MERCHANDIZE = 3,
    LEVELUP = 4,
    TASK = 5,
    SYSTEM = 6,
}
