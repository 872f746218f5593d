using UnityEngine;

/// <summary>
/// Stops the zombie for buffValue seconds by taking its whole speed share away, and gives it back
/// at the end.
/// </summary>
public class StunBuff : ZombieBuffBase
{
	private float _removedSpeed;

	public StunBuff(ZombieBuffManager manager)
		: base(ZombieBuff.Stun, manager)
	{
	}

	public override void OnBuffBegin()
	{
		duration = buffValue;
		EnemyStatus status = Status;
		if (status != null)
		{
			_removedSpeed = status.SpeedPer;
			status.SpeedPer -= _removedSpeed;
		}
	}

	public override void OnBuffEnd()
	{
		EnemyStatus status = Status;
		if (status != null)
		{
			status.SpeedPer += _removedSpeed;
		}
		_removedSpeed = 0;
	}
}
