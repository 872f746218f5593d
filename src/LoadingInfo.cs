using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A loading screen tip; its text is LoadingDescribe name_/describe_{type}_{describeIndex}. A tip
/// with a beginSceneID shows only once the player has reached that map.
/// </summary>
[XmlType("LoadingInfo")]
public class LoadingInfo
{
    [XmlAttribute]
    public int id;
    [XmlAttribute]
    public int type;
    [XmlAttribute]
    public int describeIndex;
    [XmlAttribute]
    public int beginSceneID;

    public static List<LoadingInfo> LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(List<LoadingInfo>), new XmlRootAttribute("LoadingInfos"));
        return serializer.Deserialize(new StringReader(text)) as List<LoadingInfo>;
    }
}
