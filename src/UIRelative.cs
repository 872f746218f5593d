/// <summary>
/// How a rectangle given in the 1024 x 768 design space follows the screen size.
/// </summary>
public enum UIRelative
{
	/// <summary>
	/// Position and size both scale with the screen.
	/// </summary>
	AllRelative
}
