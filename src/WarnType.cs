/// <summary>
/// Which page NotEnoughWarn shows: the buy confirmation or the not-enough notice.
/// </summary>
public enum WarnType
{
	BuyConfirmation,
	NotEnought
}
