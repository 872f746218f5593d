// Stand-in for Unity's RenderSettings: the scene's render settings (kept, nothing is drawn).
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog;
	}
}
