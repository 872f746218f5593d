using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the buffs on one zombie: one per kind, the same kind again refreshes it, and timed ones
/// end by themselves. Dying or going underground removes them all.
/// </summary>
public class ZombieBuffManager : MonoBehaviour
{
	/// <summary>
	/// How long a zombie shows burning after a fire hit.
	/// </summary>
	public float burnTime = 3f;

	private List<ZombieBuffBase> _buffs = new List<ZombieBuffBase>();

	void Update()
	{
		foreach (ZombieBuffBase buff in _buffs.ToArray())
		{
			if (buff.duration > 0 && Time.time - buff.startTime >= buff.duration)
			{
				_buffs.Remove(buff);
				buff.OnBuffEnd();
			}
		}
	}

	public void AddBuff(ZombieBuffBase buff)
	{
		foreach (ZombieBuffBase old in _buffs)
		{
			if (old.buffType == buff.buffType)
			{
				old.RefreshBuff(buff);
				old.startTime = Time.time;
				return;
			}
		}
		buff.startTime = Time.time;
		_buffs.Add(buff);
		buff.OnBuffBegin();
	}

	/// <summary>
	/// Adds a buff by kind: burning tints the zombie for burnTime, stun lasts buffValue seconds,
	/// mad adds buffValue to its speed share.
	/// </summary>
	public void AddBuff(ZombieBuff buffType, float buffValue = 0)
	{
		switch (buffType)
		{
			case ZombieBuff.Burning:
				FireEffect fire = GetComponent<FireEffect>();
				if (fire == null)
				{
					fire = gameObject.AddComponent<FireEffect>();
				}
				fire.startBurn(burnTime);
				break;
			case ZombieBuff.Stun:
				StunBuff stun = new StunBuff(this);
				stun.buffValue = buffValue;
				AddBuff(stun);
				break;
			case ZombieBuff.Mad:
				MadBuff mad = new MadBuff(this);
				mad.buffValue = buffValue;
				AddBuff(mad);
				break;
		}
	}

	public bool HasBuff(ZombieBuff buffType)
	{
		foreach (ZombieBuffBase buff in _buffs)
		{
			if (buff.buffType == buffType)
			{
				return true;
			}
		}
		return false;
	}

	public void RemoveAll()
	{
		ZombieBuffBase[] buffs = _buffs.ToArray();
		_buffs.Clear();
		foreach (ZombieBuffBase buff in buffs)
		{
			buff.OnBuffEnd();
		}
	}
}
