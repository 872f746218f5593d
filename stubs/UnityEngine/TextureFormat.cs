// Stand-in for Unity's TextureFormat: the pixel layouts a Texture2D is made with.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5
	}
}
