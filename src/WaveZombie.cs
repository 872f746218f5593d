using System.Xml.Serialization;

/// <summary>
/// num zombies of one kind in a wave, one every singleTime seconds.
/// </summary>
[XmlType("Zombie")]
public class WaveZombie
{
    [XmlAttribute]
    public int zombieID;
    [XmlAttribute]
    public int num;
    [XmlAttribute]
    public float singleTime;
}
