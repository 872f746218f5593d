/*
 * Sets the character's experience multiplier to buffValue while active and back to 1 on end; since
 * it assigns rather than adds, a refresh simply overwrites the multiplier and duration.
 */
using VelteLix;


public class ExtraExpBuff : BuffBase
{
	
	public ExtraExpBuff(CharacterStatus charState)
		:base(PlayerBuff.ExtraExp, charState)
	{
		auto = true;
	}
	
	public override string BuffInfo
	{
		get
		{
			// The cast truncates, so 1.505 shows as 150%.
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("Chees")+(int)(this.buffValue*100) + "%";	
		}
	}
	
	public override void OnBuffBegin()
	{
		charState.buffAttribute.expPer = this.buffValue;
		UnityEngine.Debug.Log(charState.buffAttribute.expPer);
		base.OnBuffBegin();
	}
	
	public override void OnBuffEnd()
	{
		charState.buffAttribute.expPer = 1f;
		
		base.OnBuffEnd();
	}
	
	public override void RefreshBuff(BuffBase newBuff)
	{
		ExtraExpBuff newExtraExpBuff = newBuff as ExtraExpBuff;
		this.buffValue = newExtraExpBuff.buffValue;
		charState.buffAttribute.expPer = this.buffValue;
		this.duration = newExtraExpBuff.duration;
	}
}
