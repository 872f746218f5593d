using VelteLix;

/// <summary>
/// Turns NGUI's click and press on this object into MOUSE_CLICK and MOUSE_DOWN events for the
/// window that bound it (NUIInterface). The fill flags tell the window how to stretch this
/// element or the window itself to the screen.
/// </summary>
public class NGUIEvent : UIEventBase
{
	/// <summary>
	/// Stretch the sprite over the whole screen.
	/// </summary>
	public bool fillFullScreen = false;
	/// <summary>
	/// Stretch the sprite to the screen height only.
	/// </summary>
	public bool fillVertical = false;
	/// <summary>
	/// On the window root: the window fills the screen and is not scaled or placed.
	/// </summary>
	public bool fillScreenWindow = false;

	/// <summary>
	/// Values the window keeps for this element, such as its first scale.
	/// </summary>
	[System.NonSerialized]
	public HashMap data = new HashMap();
}
