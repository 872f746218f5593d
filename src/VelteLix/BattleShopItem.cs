using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// One row of the battle item shop: the item picture, name, price and owned count, and the
	/// buy (bt1), equip (bt2) and unload (bt3) buttons as its direct children.
	/// </summary>
	public class BattleShopItem : MonoBehaviour
	{
		public UISprite Tu_Item;
		public UILabel Lab_Taskbook;
		//金币图标
		public UISprite Tu_pic;
		//钻石图标
		public UISprite Tu_pic_2;
		public UILabel Lab_leftdown;
		public UILabel Lab_rightdown;
		public UIButton bt1;
		public UIButton bt2;
		public UIButton bt3;

		public ItemData data;
	}
}
