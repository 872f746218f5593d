/*
 * Maps one XML text entry: index comes from an attribute, str from a child element.
 */
using System.Xml.Serialization;
using System.Xml;

public class Text {
    [XmlAttribute]
    public string index;

    [XmlElement]
    public string str;
}
