using VelteLix;

/// <summary>
/// Raises walk speed by buffValue (0.3 means +30%); the mover keeps its own speed, so it is set
/// again after each change.
/// </summary>
public class SpeedUpBuff : BuffBase
{
	public SpeedUpBuff(CharacterStatus charState)
		:base(PlayerBuff.SpeedUp, charState)
	{
		auto = true;
	}

	public override string BuffInfo
	{
		get
		{
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("Shoes") + (int)(this.buffValue*100) + "%";
		}
	}

	public override void OnBuffBegin()
	{
		charState.buffAttribute.mSpeedPer += this.buffValue;
		RefreshSpeed();
		base.OnBuffBegin();
	}

	public override void OnBuffEnd()
	{
		charState.buffAttribute.mSpeedPer -= this.buffValue;
		RefreshSpeed();
		base.OnBuffEnd();
	}

	public override void RefreshBuff(BuffBase newBuff)
	{
		charState.buffAttribute.mSpeedPer -= this.buffValue;
		this.buffValue = newBuff.buffValue;
		charState.buffAttribute.mSpeedPer += this.buffValue;
		RefreshSpeed();
		this.duration = newBuff.duration;
	}

	private void RefreshSpeed()
	{
		PlayerMovementMoter moter = charState.GetComponent<PlayerMovementMoter>();
		if (moter != null)
		{
			moter.WalkSpeed = charState.MSpeed;
		}
	}
}
