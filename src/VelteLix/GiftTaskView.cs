using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Gift pack list with the tabs to the other gift windows.
	/// </summary>
	public class GiftTaskView : MonoUIInterface
	{
		public GiftTaskView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "Btn_ClosePanel&Gift&RechageGift&WenNiGift&SlayerGift&LolitaGift&UIGridGiftItem";
			_windowName = "GiftTaskView";
			init();
		}

		public UIButton Btn_ClosePanel;
		public UIButton Gift;
		public UIButton RechageGift;
		public UIButton WenNiGift;
		public UIButton SlayerGift;
		public UIButton LolitaGift;
		public UIGrid UIGridGiftItem;
	}
}
