using System.Xml.Serialization;

/// <summary>
/// What a hero carries: the gun in hand and five skill slots (-1 is an empty slot).
/// </summary>
public class CharacterOutfitData
{
    [XmlAttribute]
    public int currentGunID;
    [XmlAttribute]
    public int[] currentSkill = new int[5] { -1, -1, -1, -1, -1 };

    public CharacterOutfitData()
    {
    }

    public CharacterOutfitData(int gunID)
    {
        currentGunID = gunID;
    }
}
