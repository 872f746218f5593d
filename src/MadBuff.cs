using UnityEngine;

/// <summary>
/// An enraged zombie: its speed share grows by buffValue (0.5 means +50%) for the rest of its life.
/// </summary>
public class MadBuff : ZombieBuffBase
{
	public MadBuff(ZombieBuffManager manager)
		: base(ZombieBuff.Mad, manager)
	{
	}

	public override void OnBuffBegin()
	{
		EnemyStatus status = Status;
		if (status != null)
		{
			status.SpeedPer += buffValue;
		}
	}

	public override void OnBuffEnd()
	{
		EnemyStatus status = Status;
		if (status != null)
		{
			status.SpeedPer -= buffValue;
		}
	}
}
