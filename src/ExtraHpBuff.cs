/*
 * Raises the character's max HP percentage by buffValue and hands the gained max HP over as
 * current HP. On end the percentage is removed and current HP is clamped down to the new max. A
 * refresh runs the same removal and clamp, then applies the new value the same way.
 */
using VelteLix;

public class ExtraHpBuff : BuffBase 
{	
	public ExtraHpBuff(CharacterStatus charState)
		:base(PlayerBuff.ExtraHp, charState){
		auto = true;
	}
	
	public override string BuffInfo
	{
		get
		{
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("Wine")+(int)(this.buffValue*100) +"%";
		}
	}
	
	public override void OnBuffBegin()
	{
		int oldMaxHp = charState.MaxHp;
		charState.buffAttribute.hpPer += this.buffValue;
		// MaxHp is read before and after changing hpPer, so e.g. 100 rising to 120 adds 20 to
		// CurrentHp.
		int addMaxHp = charState.MaxHp - oldMaxHp;
		charState.CurrentHp += addMaxHp;
		base.OnBuffBegin();
	}
	
	public override void OnBuffEnd()
	{
		charState.buffAttribute.hpPer -= this.buffValue;
		if(charState.CurrentHp > charState.MaxHp)
		{
			charState.CurrentHp = charState.MaxHp;
		}
		else
		{
			charState.CurrentHp = charState.CurrentHp;
		}
		base.OnBuffEnd();
	}
	
	public override void RefreshBuff(BuffBase newBuff)
	{
		ExtraHpBuff hpBuff = newBuff as ExtraHpBuff;
		charState.buffAttribute.hpPer -= this.buffValue;
		if(charState.CurrentHp > charState.MaxHp)
		{
			charState.CurrentHp = charState.MaxHp;
		}
		
		int oldMaxHp = charState.MaxHp;
		this.buffValue = hpBuff.buffValue;
		charState.buffAttribute.hpPer += this.buffValue;
		int addMaxHp = charState.MaxHp - oldMaxHp;
		charState.CurrentHp += addMaxHp;
		this.duration = hpBuff.duration;
	}
}
