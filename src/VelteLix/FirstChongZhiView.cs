using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// First recharge gift window with the tabs to the other gift windows.
	/// </summary>
	public class FirstChongZhiView : MonoUIInterface
	{
		public FirstChongZhiView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "btn_Award&Btn_ClosePanel&Gift&RechageGift&WenNiGift&SlayerGift&LolitaGift";
			_windowName = "FirstChongZhiView";
			init();
		}

		public UIButton btn_Award;
		public UIButton Btn_ClosePanel;
		public UIButton Gift;
		public UIButton RechageGift;
		public UIButton WenNiGift;
		public UIButton SlayerGift;
		public UIButton LolitaGift;
	}
}
