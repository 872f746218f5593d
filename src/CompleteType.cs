/// <summary>
/// The condition checked when a map is cleared, the ObjType of a Complete task.
/// </summary>
public enum CompleteType
{
    Time = 1,
    Char = 2,
    HpPercent = 3,
    HurtByMonster = 4,
    HurtBySceneObj = 5,
    NoHurt = 6,
    Weapon = 7,
    KillLess = 8,
    KillMore = 9,
    Point = 10,
}
