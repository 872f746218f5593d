/// <summary>
/// The battle mode a map runs, the MapType column of the Map table.
/// </summary>
public enum GamePlayMode
{
    KillZombie,
    Defend,
    Escape,
    Collect,
    Gather,
    DestroyObj,
    Survival,
    KillBoss,
    Escort,
    Endless,
}
