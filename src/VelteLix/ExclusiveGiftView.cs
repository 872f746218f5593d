/*
 * Holds the exclusive gift window's two buttons, ImgSure and btn_CloseGain, and names them in
 * _nodeNames for init().
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Exclusive gift window.
	/// </summary>
	public class ExclusiveGiftView : MonoUIInterface
	{
		public ExclusiveGiftView()
		{
			_nodeNames = "ImgSure&btn_CloseGain";
			_windowName = "ExclusiveGiftView";
			init();
		}

		public UIButton ImgSure;
		public UIButton btn_CloseGain;
	}
}
