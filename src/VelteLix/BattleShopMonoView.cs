using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Item shop in battle; its rows go under UIGridShop.
	/// </summary>
	public class BattleShopMonoView : MonoUIInterface
	{
		public BattleShopMonoView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "BG&UIGridShop";
			_windowName = "BattleShopMonoView";
			init();
		}

		public UISprite BG;
		public UIGrid UIGridShop;
	}
}
