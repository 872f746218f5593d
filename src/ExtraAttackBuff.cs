/*
 * Adds buffValue to the weapon's per-bullet damage percentage while active and subtracts it on
 * end; the label shows the value as a whole percent, e.g. 0.25 shows 25%.
 */
using VelteLix;

public class ExtraAttackBuff : BuffBase {
	
	public ExtraAttackBuff(CharacterStatus charState)
		:base(PlayerBuff.ExtraAttack, charState)
	{
		auto = true;
	}
	
	public override string BuffInfo
	{
		get
		{
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("Cigar") + (int)(this.buffValue*100)  + "%";
		}
	}
	
	public override void OnBuffBegin()
	{
		charState.GetComponent<Weapon>().buffAttribute.dmgPerBulletPer += this.buffValue;
		base.OnBuffBegin();
	}
	
	public override void OnBuffEnd()
	{
		charState.GetComponent<Weapon>().buffAttribute.dmgPerBulletPer -= this.buffValue;
		base.OnBuffEnd();
	}
	
	public override void RefreshBuff(BuffBase newBuff)
	{
		ExtraAttackBuff newAttackBuff = newBuff as ExtraAttackBuff;
		
		// Removing the old amount before adding the new keeps a single bonus: 0.2 refreshed with
		// 0.3 nets +0.3, not +0.5.
		charState.GetComponent<Weapon>().buffAttribute.dmgPerBulletPer -= this.buffValue;
		this.buffValue = newAttackBuff.buffValue;
		charState.GetComponent<Weapon>().buffAttribute.dmgPerBulletPer += this.buffValue;
		this.duration = newAttackBuff.duration;
	}
}
