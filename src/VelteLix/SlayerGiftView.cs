using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Slayer gift pack window with the tabs to the other gift windows.
	/// </summary>
	public class SlayerGiftView : MonoUIInterface
	{
		public SlayerGiftView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "btn_BuySlayer&btn_CloseGain&Gift&RechageGift&WenNiGift&SlayerGift&LolitaGift";
			_windowName = "SlayerGiftView";
			init();
		}

		public UIButton btn_BuySlayer;
		public UIButton btn_CloseGain;
		public UIButton Gift;
		public UIButton RechageGift;
		public UIButton WenNiGift;
		public UIButton SlayerGift;
		public UIButton LolitaGift;
	}
}
