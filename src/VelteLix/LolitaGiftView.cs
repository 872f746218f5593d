using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Lolita gift pack window with the tabs to the other gift windows.
	/// </summary>
	public class LolitaGiftView : MonoUIInterface
	{
		public LolitaGiftView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "btn_BuyLolita&btn_CloseGain&Gift&RechageGift&WenNiGift&SlayerGift&LolitaGift";
			_windowName = "LolitaGiftView";
			init();
		}

		public UIButton btn_BuyLolita;
		public UIButton btn_CloseGain;
		public UIButton Gift;
		public UIButton RechageGift;
		public UIButton WenNiGift;
		public UIButton SlayerGift;
		public UIButton LolitaGift;
	}
}
