using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Gun shop in battle; its rows go under UIGridShop.
	/// </summary>
	public class BattleGunShopMonoView : MonoUIInterface
	{
		public BattleGunShopMonoView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "BG&UIGridShop";
			_windowName = "BattleGunShopMonoView";
			init();
		}

		public UISprite BG;
		public UIGrid UIGridShop;
	}
}
