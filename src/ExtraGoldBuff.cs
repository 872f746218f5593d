using VelteLix;

/// <summary>
/// Raises the gold collected by buffValue (0.5 means +50%) and takes the same amount off at the
/// end.
/// </summary>
public class ExtraGoldBuff : BuffBase
{
	public ExtraGoldBuff(CharacterStatus charState)
		:this(PlayerBuff.ExtraGold, charState)
	{
	}

	protected ExtraGoldBuff(PlayerBuff kind, CharacterStatus charState)
		:base(kind, charState)
	{
		auto = true;
	}

	public override string BuffInfo
	{
		get
		{
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("ExtraGold") + (int)(this.buffValue*100) + "%";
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

	/// <summary>
	/// The old bonus is removed before the new one is added, so a refresh never stacks.
	/// </summary>
	public override void RefreshBuff(BuffBase newBuff)
	{
		charState.buffAttribute.goldPer -= this.buffValue;
		this.buffValue = newBuff.buffValue;
		charState.buffAttribute.goldPer += this.buffValue;
		this.duration = newBuff.duration;
	}
}
