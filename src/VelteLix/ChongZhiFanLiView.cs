/*
 * Holds the rebate window's two buttons and names them in _nodeNames before init() runs.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Recharge rebate window.
	/// </summary>
	public class ChongZhiFanLiView : MonoUIInterface
	{
		public ChongZhiFanLiView()
		{
			_nodeNames = "ImgSure&ImgCannel";
			_windowName = "ChongZhiFanLiView";
			init();
		}

		public UIButton ImgSure;
		public UIButton ImgCannel;
	}
}
