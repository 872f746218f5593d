/// <summary>
/// Data for the unlock-map notice of the level select: which map it is and what it costs.
/// </summary>
public class UnLockMission
{
    private string _tmpTextTwo;
    private string _unLockMoney;

    public string tmpTextTwo
    {
        get { return _tmpTextTwo; }
        set { _tmpTextTwo = value; }
    }

    public string UnLockMoney
    {
        get { return _unLockMoney; }
        set { _unLockMoney = value; }
    }
}
