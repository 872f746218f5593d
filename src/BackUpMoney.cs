/// <summary>
/// Second copy of the player's gold and diamonds, kept in BackUpMoneyData.xml beside the save.
/// Plain ints, so amounts past the int16 range are kept whole.
/// </summary>
public class BackUpMoney
{
    public int Glod = 0;
    public int Diamond = 0;
}
