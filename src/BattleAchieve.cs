/// <summary>
/// Type of a BATTLE achievement or daily task.
/// </summary>
public enum BattleAchieve
{
    KILL_MON = 1,
    KILL_BOX = 2,
    DESTORY_BOX = 3,
    BATTLE = 4,
    USE_SKILL = 5,
}
