using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// One box of the money exchange window; the buy button is its direct child.
	/// </summary>
	public class BattleConversionItem : MonoBehaviour
	{
		public UISprite Tu_Item;
		//赠送数量
		public UILabel Lab_up;
		//获得数量
		public UILabel Lab_down;
		//价格
		public UILabel Lab_Taskbook;
		public UIButton buyMoney;

		public ConversionItemInfo data;
	}
}
