namespace VelteLix
{
	/// <summary>
	/// The billing channel a build pays through. None and Test are for builds without a channel:
	/// callers unlock without paying on them, so a release build never uses them. The first
	/// member is a real channel, so an unset field is one too.
	/// </summary>
	public enum IAPPlugin
	{
		MobileMMPay,
		MobileJDPay,
		UnicomPay,
		Unicom3Pay,
		EgamePay,
		Egame3Pay,
		NbPay,
		XiaoMiPay,
		ThreehundredAndSixty,
		IAppPay,
		AndriodAppPay,
		StoreKit,
		Test,
		None,
	}
}
