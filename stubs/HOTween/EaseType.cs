// Stand-in for HOTween's EaseType: the curve a tween follows from its start to its end.
namespace Holoville.HOTween
{
	public enum EaseType
	{
		EaseOutQuad,
		EaseOutCubic,
		EaseOutBounce
	}
}
