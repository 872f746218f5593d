using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One wave of a map: its zombies and the seconds before the next wave.
/// </summary>
[XmlType("Wave")]
public class WaveInfo
{
    [XmlAttribute]
    public float waveTime;
    [XmlElement("Zombie")]
    public List<WaveZombie> zombieList = new List<WaveZombie>();
}
