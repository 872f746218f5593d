/// <summary>
/// What a level task counts, the ObjMainType column of the Mission table.
/// </summary>
public enum MissionMainType
{
    Complete = 1,
    KillMonster = 2,
    GetItem = 3,
    DestroySceneObj = 4,
}
