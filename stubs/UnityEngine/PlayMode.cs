// Stand-in for Unity's PlayMode: which animations Animation.Play and CrossFade stop.
namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}
}
