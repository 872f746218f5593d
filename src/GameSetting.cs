using System.Xml.Serialization;

/// <summary>
/// Volumes saved with the player: 1 is on, 0 is off.
/// </summary>
public class GameSetting
{
    [XmlAttribute]
    public float music = 1f;
    [XmlAttribute]
    public float sound = 1f;

    public void setVoiceZero()
    {
        music = 0f;
        sound = 0f;
    }
}
