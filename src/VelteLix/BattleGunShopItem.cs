using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// One row of the battle gun shop: the gun picture and the change and equipped buttons as its
	/// direct children.
	/// </summary>
	public class BattleGunShopItem : MonoBehaviour
	{
		public UISprite Tu_Item;
		public UIButton changeBtn;
		public UIButton equipmentBtn;

		public WeaponData weaponData;
	}
}
