using System.Xml.Serialization;

/// <summary>
/// A talent the player has learned and its level.
/// </summary>
public class CharacterInnateData
{
    [XmlAttribute]
    public int innateId;
    [XmlAttribute]
    public int level;

    /// <summary>
    /// True when the Innate table has no row for the next level.
    /// </summary>
    public bool IsMaxLevel()
    {
        return StaticGameData.GetInnate(innateId, level + 1) == null;
    }
}
