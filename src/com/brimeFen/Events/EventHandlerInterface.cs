namespace com.brimeFen.Events
{
	/// <summary>
	/// Handles the events a window view sends.
	/// </summary>
	public interface EventHandlerInterface
	{
		void handleEvent(VelteLix.Events evt);
	}
}
