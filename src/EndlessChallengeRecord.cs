using System.Xml.Serialization;

/// <summary>
/// A hero's best score in the endless challenge.
/// </summary>
public class EndlessChallengeRecord
{
    [XmlAttribute]
    public int points = 0;
}
