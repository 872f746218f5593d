namespace com.mirelin.gamelog
{
	/// <summary>
	/// Handles one kind of order that comes over the web rather than the game socket.
	/// </summary>
	public interface WebOrderInterface
	{
		bool execute(object order);
		void send(object order);
	}
}
