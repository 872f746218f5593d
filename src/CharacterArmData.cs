using System.Xml.Serialization;

/// <summary>
/// One gun the player owns, with its upgrade grade (0 when just bought).
/// </summary>
public class CharacterArmData
{
    [XmlAttribute]
    public int id;
    [XmlAttribute]
    public int grade;

    public CharacterArmData()
    {
    }

    public CharacterArmData(int id, int grade)
    {
        this.id = id;
        this.grade = grade;
    }
}
