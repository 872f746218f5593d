using VelteLix;

namespace com.mirelin.gamelog
{
	/// <summary>
	/// Handles one kind of reply from the game server: Sockets hands it the reply bean named in
	/// the order table.
	/// </summary>
	public interface OrderInterface
	{
		bool execute(OrderBeanInterface orderBean);
		void send(object obj);
	}
}
