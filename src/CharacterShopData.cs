using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The guns one hero may buy and use, from the Shop table.
/// </summary>
[XmlType("Shop")]
public class CharacterShopData
{
    [XmlAttribute]
    public int charID;
    [XmlAttribute]
    public int[] weapons = new int[0];

    public static List<CharacterShopData> LoadCharacterShopData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<CharacterShopData>), new XmlRootAttribute("Shops"));
        return serializer.Deserialize(new StringReader(text)) as List<CharacterShopData>;
    }
}
