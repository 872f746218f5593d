// Stand-in for Unity's TextAlignment: how lines of text line up.
namespace UnityEngine
{
	public enum TextAlignment
	{
		Left = 0,
		Center = 1
	}
}
