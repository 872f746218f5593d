namespace VelteLix
{
	/// <summary>
	/// 主控: reaches the scene's MainTick, the object that runs the game's own coroutines and
	/// path searches; mainTick is null while no scene has one.
	/// </summary>
	public class Main
	{
		private static Main _instance;
		public static Main instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Main();
				}
				return _instance;
			}
		}

		public MainTick mainTick;
	}
}
