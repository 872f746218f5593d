// Stand-in for HOTween's TweenDelegate: the callbacks a tween calls.
namespace Holoville.HOTween
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
