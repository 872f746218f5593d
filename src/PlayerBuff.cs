/// <summary>
/// 主角buff种类；buff特效按名字加载 "Buff/Buff_" + 名字
/// </summary>
public enum PlayerBuff
{
	CarryBatery,
	ExtraAttack,
	ExtraHp,
	ExtraGold,
	ExtraExp,
	Frozen,
	DmgAbsorb,
	SpeedUp,
	ChangeGun,
	BornBack,
	ShootFast,
	SpeedFast,
	GatherGold
}
