/*
 * Holds the one-jiao gift window's only control: btnRank, the only name in _nodeNames.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// One-jiao gift window.
	/// </summary>
	public class OneJiaoGiftView : MonoUIInterface
	{
		public OneJiaoGiftView()
		{
			_nodeNames = "btnRank";
			_windowName = "OneJiaoGiftView";
			init();
		}

		public UIButton btnRank;
	}
}
