/// <summary>
/// 伤害来源种类，任务、成就和每日任务按它统计击杀
/// </summary>
public enum DamageType
{
	Weapon,
	Skill,
	Item,
	SceneObj,
	Other,
	/// <summary>
	/// 普通物理伤害效果
	/// </summary>
	PHYSICAL,
	/// <summary>
	/// 爆炸伤害效果（击退）
	/// </summary>
	EXPLOSION
}
