namespace VelteLix
{
	/// <summary>
	/// What one box of the money exchange window sells: its place in the commodity tables, the
	/// price, the icons and the money given.
	/// </summary>
	public class ConversionItemInfo
	{
		//商品的SN
		public int ItemId;
		//在钻石或金币数组中的位置
		public int ArrayId;
		public ConversionItemType ItemType;
		//需要的人民币
		public string PayTokenCount;
		public string SellTokenIcon;
		public string MainTokenIcon;
		//赠送的数量
		public int givingMoney;
		//购买的数量
		public int gainedMoney;
		public bool SelectState;
	}
}
