/*
 * Parses the Mission table's XML text into a MissionRoot holding one MissionData per Mission
 * element.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The Mission table.
/// </summary>
[XmlRoot("Missions")]
public class MissionRoot
{
    [XmlElement("Mission")]
    public List<MissionData> Mission = new List<MissionData>();

    public static MissionRoot LoadData(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(MissionRoot));
        // Malformed XML makes Deserialize throw; ObjTarget is ignored by the serializer, so it
        // stays null here.
        return serializer.Deserialize(new StringReader(text)) as MissionRoot;
    }
}
