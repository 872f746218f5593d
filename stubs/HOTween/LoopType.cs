// Stand-in for HOTween's LoopType: what a tween does on each loop after the first.
namespace Holoville.HOTween
{
	public enum LoopType
	{
		// Goes back and forth, the way back on the ease itself.
		YoyoInverse
	}
}
