// Stand-in for Unity's SystemInfo: what the game asks about the phone.
namespace UnityEngine
{
	public static class SystemInfo
	{
		// The phone's fixed id; the host or a test may set another.
		public static string deviceUniqueIdentifier = "stand-in-device";
	}
}
