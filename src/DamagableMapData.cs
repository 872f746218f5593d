using System.Xml.Serialization;

/// <summary>
/// The life of a breakable object found by its name in one map.
/// </summary>
[XmlType("Object")]
public class DamagableMapData
{
    [XmlAttribute]
    public string objName = string.Empty;
    [XmlAttribute]
    public float baseLife;
}
