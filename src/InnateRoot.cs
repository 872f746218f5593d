using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The Innate table: every level of every talent.
/// </summary>
[XmlRoot("Innates")]
public class InnateRoot
{
    [XmlElement("Innate")]
    public List<InnateData> Innate = new List<InnateData>();

    public static InnateRoot LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(InnateRoot));
        return serializer.Deserialize(new StringReader(text)) as InnateRoot;
    }
}
