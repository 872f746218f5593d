using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Asks for an exchange code.
	/// </summary>
	public class DuiHuanMaView : MonoUIInterface
	{
		public DuiHuanMaView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "DuiHuanMaText&ImgSure&ImgCannel";
			_windowName = "DuiHuanMaView";
			init();
		}

		public UIInput DuiHuanMaText;
		public UIButton ImgSure;
		public UIButton ImgCannel;
	}
}
