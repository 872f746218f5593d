namespace VelteLix
{
	/// <summary>
	/// What the money or goods being paid for will buy, so the purchase flow knows where to return.
	/// </summary>
	public enum BuyType
	{
		Null,
		ShopGuiBuyMoney,
		BattleSenceBuyeMoney,
		SelectHeroBuyMoney,
		Born,
		Weapon,
		BuyTryOutGun,
		XuanGuanTuiJianGun,
		BuyGiftPackage,
		FightBuyItem,
		UpLevelQuick,
		UnlockEndlessDiamond,
		ShouChongGift,
		LolitaGift,
		SlayerGift,
		WenNiGift,
		/// <summary>
		/// Diamonds bought in the shop itself, with nothing waiting to be bought after.
		/// </summary>
		NORMAL_SHOP,
	}
}
