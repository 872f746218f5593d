/// <summary>
/// Turns NGUI's click and press on this object into MOUSE_CLICK and MOUSE_DOWN events for the
/// window that bound it (MonoUIInterface).
/// </summary>
public class MonoUIEvent : UIEventBase
{
}
