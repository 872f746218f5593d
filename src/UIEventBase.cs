using UnityEngine;
using VelteLix;

/// <summary>
/// Turns NGUI's click and press on this object into MOUSE_CLICK and MOUSE_DOWN events for the
/// window that bound it: the base of MonoUIEvent and NGUIEvent.
/// </summary>
public class UIEventBase : MonoBehaviour
{
	[System.NonSerialized]
	public Events events = new Events();
	[System.NonSerialized]
	public EventDispatcher dispatcher = new EventDispatcher();

	void OnClick()
	{
		events.type = Events.MOUSE_CLICK;
		dispatcher.dispatch(events);
	}

	void OnPress(bool isDown)
	{
		if (!isDown)
		{
			return;
		}
		events.type = Events.MOUSE_DOWN;
		dispatcher.dispatch(events);
	}
}
