using VelteLix;

/// <summary>
/// Shows the gold-gathering effect and raises the gold collected by buffValue while the item
/// skill pulls the coins in.
/// </summary>
public class GatherGoldBuff : BuffBase
{
	public GatherGoldBuff(CharacterStatus charState)
		:base(PlayerBuff.GatherGold, charState)
	{
		auto = true;
	}

	public override string BuffInfo
	{
		get
		{
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("GatherGold");
		}
	}

	public override void OnBuffBegin()
	{
		charState.buffAttribute.goldPer += this.buffValue;
		base.OnBuffBegin();
	}

	public override void OnBuffEnd()
	{
		charState.buffAttribute.goldPer -= this.buffValue;
		base.OnBuffEnd();
	}

	public override void RefreshBuff(BuffBase newBuff)
	{
		charState.buffAttribute.goldPer -= this.buffValue;
		this.buffValue = newBuff.buffValue;
		charState.buffAttribute.goldPer += this.buffValue;
		this.duration = newBuff.duration;
	}
}
