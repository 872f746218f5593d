/// <summary>
/// 僵尸AI状态，每个状态对应一个ZombieAIState脚本
/// </summary>
public enum ZombieState
{
	Alive,
	Idle,
	Birthing,
	/// <summary>
	/// Same state as Birthing: the birth state registers itself as Birthing and target checks ask for Birth.
	/// </summary>
	Birth = Birthing,
	Wondering,
	Chasing,
	Attacking,
	HitBack,
	HitFall,
	Dying,
	DieBlasting,
	UnderGround
}
