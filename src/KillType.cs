/// <summary>
/// Which kills count, the ObjType of a KillMonster task.
/// </summary>
public enum KillType
{
    JustKill = 1,
    Skill = 2,
    SceneObj = 3,
    Item = 4,
}
