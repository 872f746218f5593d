/*
 * Shows a pooled shield effect just above the character's origin while active and despawns it on
 * end, without the base effect; a refresh copies the newer duration and value and leaves the
 * effect in place.
 */
using VelteLix;

public class ShieldBuff : BuffBase 
{
	UnityEngine.GameObject fx;
	
	public ShieldBuff(CharacterStatus charState)
		:base(PlayerBuff.DmgAbsorb, charState)
	{
		auto = true;
	}
	
	public override string BuffInfo
	{
		get
		{
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("Shield");
		}
	}
	
	public override void OnBuffBegin()
	{
		fx = GamePool.spawn("Skill/SkillFX_5012");
		fx.transform.parent = this.charState.transform;
		fx.transform.localPosition = new UnityEngine.Vector3(0, 0.1f, 0);
		fx.transform.localRotation = UnityEngine.Quaternion.identity;
	}
	
	public override void OnBuffEnd()
	{
		GamePool.despawn(fx);
	}
	
	public override void RefreshBuff(BuffBase newBuff)
	{
		ShieldBuff sb = newBuff as ShieldBuff;
		this.duration = sb.duration;
		this.buffValue = sb.buffValue;
	}
}
