/*
 * Base for timed character buffs. It holds the id, timing and value plus a string-keyed float
 * store. By default it spawns a pooled effect named after the id, placed at the road position
 * below the character and parented to it, and despawns that effect on end. GetBuffInstance maps
 * known ids to subclasses that override begin, end and refresh, and any other id gets a plain
 * BuffBase.
 */
using System.Collections.Generic;
using VelteLix;

public class BuffBase {
	
	public PlayerBuff buffID;
	public bool auto;
	/// <summary>
	/// Captured from Time.time when the instance is constructed.
	/// </summary>
	public float startTime = UnityEngine.Time.time;
	public float duration;
	public float buffValue;
	
	protected CharacterStatus charState;
	protected Dictionary<string, float> buffData;
	private UnityEngine.GameObject buffFXObj;
	
	public BuffBase(PlayerBuff buff, CharacterStatus charState)
	{
		this.buffID = buff;
		this.charState = charState;
		this.buffData = new Dictionary<string, float>();
		this.auto = true;
	}
	
	public virtual string BuffInfo
	{
		get
		{
			return string.Empty;	
		}
	}
	
	public void SetFloat(string name, float value)
	{
		// Adds the key on first use and overwrites it afterwards.
		if (!buffData.ContainsKey(name))
			buffData.Add(name, value);
		else
			buffData[name] = value;
	}

	public float GetFloat(string name)
	{
		// Throws KeyNotFoundException for a name never passed to SetFloat.
		return buffData[name];
	}
	
	public virtual void OnBuffBegin()
	{
		UnityEngine.Debug.Log("Load Resources Buff/Buff_"+this.buffID);
		this.buffFXObj = GamePool.spawn("Buff/Buff_"+this.buffID);
		if(this.buffFXObj)
		{
			UnityEngine.Vector3 position = CommonFunction.getRoadPosition(this.charState.transform.position);
			// Parenting makes the effect follow the character; the world position set next is kept
			// as given.
			this.buffFXObj.transform.parent = charState.transform;
			this.buffFXObj.transform.position = position;
		}
	}
	
	public virtual void OnBuffUpdate() {}
	
	public virtual void OnBuffEnd()
	{
		if(buffFXObj)
		{
			GamePool.despawn(buffFXObj);
		}
	}
	
	/// <summary>
	/// Does nothing here, so re-applying a plain buff keeps the old value and duration.
	/// </summary>
	public virtual void RefreshBuff(BuffBase newBuff)
	{
	}
	
	public static BuffBase GetBuffInstance(PlayerBuff buffID, CharacterStatus charState)
	{
		switch (buffID)
		{
			case PlayerBuff.CarryBatery: 
				return new CarryBateryBuff(charState);
			case PlayerBuff.ExtraAttack:
				return new ExtraAttackBuff(charState);
			case PlayerBuff.ExtraHp:
				return new ExtraHpBuff(charState);
			case PlayerBuff.ExtraGold:
				return new ExtraGoldBuff(charState);
			case PlayerBuff.ExtraExp:
				return new ExtraExpBuff(charState);
			case PlayerBuff.Frozen:
				return new FrozenBuff(charState);
			case PlayerBuff.DmgAbsorb:
				return new ShieldBuff(charState);
			case PlayerBuff.SpeedUp:
				return new SpeedUpBuff(charState);
			case PlayerBuff.ChangeGun:
				return new ChangeGunBuff(charState);
			default:
				return new BuffBase(buffID, charState);
		}
	}
}
