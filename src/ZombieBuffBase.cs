using UnityEngine;

/// <summary>
/// A timed effect on a zombie, run by its ZombieBuffManager. A duration of 0 or less lasts until
/// the zombie dies.
/// </summary>
public abstract class ZombieBuffBase
{
	public ZombieBuff buffType;
	public float buffValue;
	public float duration;
	public float startTime;

	protected ZombieBuffManager manager;

	protected ZombieBuffBase(ZombieBuff buffType, ZombieBuffManager manager)
	{
		this.buffType = buffType;
		this.manager = manager;
	}

	protected EnemyStatus Status
	{
		get { return manager.GetComponent<EnemyStatus>(); }
	}

	public abstract void OnBuffBegin();

	public abstract void OnBuffEnd();

	/// <summary>
	/// The same kind again: the default takes the newer value and time.
	/// </summary>
	public virtual void RefreshBuff(ZombieBuffBase newBuff)
	{
		OnBuffEnd();
		buffValue = newBuff.buffValue;
		duration = newBuff.duration;
		OnBuffBegin();
	}
}
