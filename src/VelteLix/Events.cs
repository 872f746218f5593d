/*
 * An event carries a type string, which EventDispatcher.dispatch matches against the listeners it
 * keeps, and a data map that each of those listeners is handed.
 */
namespace VelteLix
{
	/// <summary>
	/// 事件: a type and a data map handed to every listener of that type.
	/// </summary>
	public class Events
	{
		public const string MOUSE_CLICK = "mouseClick";
		public const string MOUSE_DOWN = "mouseDown";
		public const string TOUCH_CLICK = "touchClick";
		public const string TIMER = "timer";
		public const string ENTER_FRAME = "enterFrame";
		public const string COMPLETE = "complete";
		public const string PROCESS = "process";
		public const string ERROR = "error";
		public const string SET_LAYER = "setLayer";
		public const string VIEW_SHOW_COMPLETE = "viewShowComplete";
		public const string VIEW_HIDE_COMPLETE = "viewHideComplete";
		public const string ALERT_EVENT = "alertEvent";

		public string type = string.Empty;
		/// <summary>
		/// Each new event gets its own map, but a dispatcher reuses one ENTER_FRAME event, whose
		/// map is never replaced between frames.
		/// </summary>
		public HashMap data = new HashMap();

		public Events()
		{
		}

		public Events(string type)
		{
			// With a null type, dispatch skips the event.
			this.type = type;
		}
	}
}
