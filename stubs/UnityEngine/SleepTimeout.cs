// Stand-in for Unity's SleepTimeout: the values Screen.sleepTimeout takes besides seconds.
namespace UnityEngine
{
	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
