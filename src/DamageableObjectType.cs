/// <summary>
/// 可被攻击对象的种类
/// </summary>
public enum DamageableObjectType
{
	Player,
	Npc,
	Building,
	Decoy
}
