using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Offers a weapon for sale, with its price in game money or in yuan.
	/// </summary>
	public class WeaponTuiSongView : MonoUIInterface
	{
		public WeaponTuiSongView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "Tu_wp&moneyLabelYXB&moneyLabelRMB&moneyDesc&zheKouIcon&btn_Buy&btn_CloseGain";
			_windowName = "WeaponTuiSongView";
			init();
		}

		public UISprite Tu_wp;
		public UILabel moneyLabelYXB;
		public UILabel moneyLabelRMB;
		public UILabel moneyDesc;
		public UISprite zheKouIcon;
		public UIButton btn_Buy;
		public UIButton btn_CloseGain;
	}
}
