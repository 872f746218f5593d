/// <summary>
/// What a player brings into a battle: hero, level, gun and grade, hp and the six talent levels.
/// </summary>
public class GamingCharData
{
    public string charName = string.Empty;
    public int charID;
    public int level;
    public int gunID;
    public int gunGrade;
    public int hp;
    public int[] innateLevel = new int[6];

    public int[] InnateLevel
    {
        get { return innateLevel; }
        set { innateLevel = value; }
    }
}
