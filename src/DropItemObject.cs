using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// What an object drops when it dies or breaks, from the DropItem table; zombies are named
/// Zombie{MonsterID}.
/// </summary>
[XmlType("DropObject")]
public class DropItemObject
{
    [XmlAttribute]
    public string ObjName = string.Empty;
    [XmlElement("Drop")]
    public List<ItemDropInfo> DropItems = new List<ItemDropInfo>();

    public static List<DropItemObject> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<DropItemObject>), new XmlRootAttribute("DropItems"));
        return serializer.Deserialize(new StringReader(text)) as List<DropItemObject>;
    }
}
