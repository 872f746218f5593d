/// <summary>
/// Look of one day's button on the sign-in and login gift panels.
/// </summary>
public enum DayBtnState
{
    Normal = 0,
    HasReward,
    Cilcked,
}
