using VelteLix;

namespace com.brimeFen.Events
{
	/// <summary>
	/// The display layers of a window view whose events go to a T; the same bands as
	/// MonoUIInterface.
	/// </summary>
	public class MonoUIViewInterface<T> where T : EventHandlerInterface
	{
		public static readonly int BottomLayer = MonoUIInterface.BottomLayer;
		public static readonly int MiddleLayer = MonoUIInterface.MiddleLayer;
	}
}
