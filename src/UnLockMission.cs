/// <summary>
/// Data for the unlock-map notice of the level select: which map it is and what it costs.
/// </summary>
public class UnLockMission
{
    public string tmpTextTwo { get; set; }
    public string UnLockMoney { get; set; }
}
