/// <summary>
/// 僵尸身上的buff种类
/// </summary>
public enum ZombieBuff
{
	Burning,
	Stun,
	Mad
}
