/// <summary>
/// One prize on the lucky wheel, from the TurnTable table and kept in LuckWheelData.xml.
/// ValueNumber is how many, Odds its weight in a draw, IsShield whether a luck boost shields it.
/// </summary>
[System.Serializable]
public class TempItem
{
    public int Id;
    public int Level;
    public int MainType;
    public int Type;
    public float Odds;
    public int ValueNumber;
    public string Image = string.Empty;
    public BackColor ItemBack;
    public bool IsShield;
    public int PositionNumber;
}
