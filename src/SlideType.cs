/// <summary>
/// Direction a touch slide panel moves in.
/// </summary>
public enum SlideType
{
    Horizontal,
    Vertical
}
