// Stand-in for Unity's Handheld: the phone's vibrator; the stand-in counts the vibrations asked for.
namespace UnityEngine
{
	public static class Handheld
	{
		public static int vibrations;

		public static void Vibrate()
		{
			vibrations++;
		}
	}
}
