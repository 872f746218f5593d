/// <summary>
/// 主角受到伤害时的效果，与BuffTypes的取值一致
/// </summary>
public enum DamageEffect
{
	/// <summary>
	/// 近身砍击，镜头震动
	/// </summary>
	CHOP = 0,
	EXPLOSION = 1,
	BURN = 2,
	DMG = 3
}
