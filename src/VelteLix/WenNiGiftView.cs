using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// WenNi gift pack window with the tabs to the other gift windows.
	/// </summary>
	public class WenNiGiftView : MonoUIInterface
	{
		public WenNiGiftView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "btn_BuyWenni&btn_CloseGain&Gift&RechageGift&WenNiGift&SlayerGift&LolitaGift";
			_windowName = "WenNiGiftView";
			init();
		}

		public UIButton btn_BuyWenni;
		public UIButton btn_CloseGain;
		public UIButton Gift;
		public UIButton RechageGift;
		public UIButton WenNiGift;
		public UIButton SlayerGift;
		public UIButton LolitaGift;
	}
}
