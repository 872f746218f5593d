// Stand-in for Unity's ScreenOrientation: how the screen is held.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Unknown = 0,
		LandscapeLeft = 3,
		LandscapeRight = 4
	}
}
