using VelteLix;

/// <summary>
/// Shows the gold-gathering effect and raises the gold collected by buffValue, as the extra gold
/// buff does, while the item skill pulls the coins in.
/// </summary>
public class GatherGoldBuff : ExtraGoldBuff
{
	public GatherGoldBuff(CharacterStatus charState)
		:base(PlayerBuff.GatherGold, charState)
	{
	}

	public override string BuffInfo
	{
		get
		{
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("GatherGold");
		}
	}
}
