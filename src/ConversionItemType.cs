/// <summary>
/// What an exchange box buys.
/// </summary>
public enum ConversionItemType
{
	BUY_DIAMOND,
	BUY_GOLD
}
