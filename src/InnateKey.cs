/// <summary>
/// Talent id and level together, the key of StaticGameData.InnateMap.
/// </summary>
public class InnateKey
{
    public int id;
    public int level;

    public InnateKey(int id, int level)
    {
        this.id = id;
        this.level = level;
    }

    public override bool Equals(object obj)
    {
        InnateKey other = obj as InnateKey;
        return other != null && other.id == id && other.level == level;
    }

    public override int GetHashCode()
    {
        return id * 100 + level;
    }
}
