using UnityEngine;

/// <summary>
/// Damage that does not come from a bullet: explosions, fire, melee, scene objects. buff is one of
/// BuffTypes; a duration above 0 spreads dmg per second over that many seconds. DamageManager sums
/// the hits of one frame into one BuffDmgInfo per target and notes the target's controllers.
/// </summary>
[System.Serializable]
public class BuffDmgInfo
{
	public float dmg;
	public int buff;
	public GameObject applier;
	public DamageType dmgType;
	public float duration;
	public bool boom;
	public LocalEnemyController enemyController;
	public SinglePlayerController playerController;
	public DamagableItem damagableItem;

	public BuffDmgInfo(float dmg, int buff, GameObject applier, DamageType dmgType)
		: this(dmg, buff, applier, dmgType, 0)
	{
	}

	public BuffDmgInfo(float dmg, int buff, GameObject applier, DamageType dmgType, float duration)
	{
		this.dmg = dmg;
		this.buff = buff;
		this.applier = applier;
		this.dmgType = dmgType;
		this.duration = duration;
	}

	/// <summary>
	/// Takes the kind of hit as a DamageType: an EXPLOSION knocks back, PHYSICAL does not.
	/// </summary>
	public BuffDmgInfo(float dmg, DamageType effect, GameObject applier, DamageType dmgType)
		: this(dmg, effect == DamageType.EXPLOSION ? BuffTypes.HIT_BACK : BuffTypes.NONE, applier, dmgType, 0)
	{
	}
}
