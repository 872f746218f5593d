/// <summary>
/// The lucky wheel's counters, kept in SettlementNeedData.xml: points, draws made, free and extra
/// draws left, whether today's notice is due, and the id of the prize the points buy.
/// </summary>
[System.Serializable]
public class SettlementNeedData
{
    public int Integral;
    public int LotteryNumber;
    public int FreeLotteryNumber;
    public int ExtraLotteryNumber;
    public bool WarnEveryDay;
    public int TaskPrize;
}
