using System.Xml.Serialization;

/// <summary>
/// One kind of item the player holds and how many of it.
/// </summary>
public class CharacterItemData
{
    [XmlAttribute]
    public int itemID;
    [XmlAttribute]
    public int number;

    public CharacterItemData()
    {
    }

    public CharacterItemData(int itemID, int number)
    {
        this.itemID = itemID;
        this.number = number;
    }
}
