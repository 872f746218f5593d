// Stand-in for Unity's Screen: the phone screen's size (960x640 unless the host sets another),
// orientation and sleep setting.
namespace UnityEngine
{
	public static class Screen
	{
		static int _width = 960;
		static int _height = 640;

		public static int width
		{
			get { return _width; }
		}

		public static int height
		{
			get { return _height; }
		}

		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}
}
