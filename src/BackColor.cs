/// <summary>
/// Backing colour of a lucky wheel prize, after the prize level (see ProductionBoutiques).
/// </summary>
public enum BackColor
{
    grayPic = 0,
    greenPic,
    orangePic,
    redPic,
}
