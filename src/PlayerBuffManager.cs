using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a hero's buffs: one buff per kind, a re-applied kind refreshes the running one, and buffs
/// marked auto end by themselves once their duration has passed.
/// </summary>
public class PlayerBuffManager : MonoBehaviour
{
	private List<BuffBase> _buffs = new List<BuffBase>();

	void Update()
	{
		// Iterates over a copy: a buff ending here may add or remove buffs.
		BuffBase[] buffs = _buffs.ToArray();
		foreach (BuffBase buff in buffs)
		{
			if (!_buffs.Contains(buff))
			{
				continue;
			}
			if (buff.auto && Time.time - buff.startTime >= buff.duration)
			{
				_buffs.Remove(buff);
				buff.OnBuffEnd();
			}
			else
			{
				buff.OnBuffUpdate();
			}
		}
	}

	/// <summary>
	/// A kind already running is refreshed from the new buff and timed again from now; the running
	/// buff is returned.
	/// </summary>
	public BuffBase AddBuff(BuffBase buff)
	{
		BuffBase old = GetBuffData(buff.buffID);
		if (old != null)
		{
			old.RefreshBuff(buff);
			old.startTime = Time.time;
			return old;
		}
		buff.startTime = Time.time;
		_buffs.Add(buff);
		buff.OnBuffBegin();
		return buff;
	}

	public BuffBase AddBuff(PlayerBuff buffID, float duration)
	{
		BuffBase buff = BuffBase.GetBuffInstance(buffID, GetComponent<CharacterStatus>());
		buff.duration = duration;
		return AddBuff(buff);
	}

	public bool HasBuff(PlayerBuff buffID)
	{
		return GetBuffData(buffID) != null;
	}

	public BuffBase GetBuffData(PlayerBuff buffID)
	{
		foreach (BuffBase buff in _buffs)
		{
			if (buff.buffID == buffID)
			{
				return buff;
			}
		}
		return null;
	}

	public void RemoveBuff(PlayerBuff buffID)
	{
		BuffBase buff = GetBuffData(buffID);
		if (buff != null)
		{
			_buffs.Remove(buff);
			buff.OnBuffEnd();
		}
	}

	public void RemoveAllBuff()
	{
		BuffBase[] buffs = _buffs.ToArray();
		_buffs.Clear();
		foreach (BuffBase buff in buffs)
		{
			buff.OnBuffEnd();
		}
	}

	/// <summary>
	/// Before the hero model is swapped for another gun: the buffs and the effects hanging on the
	/// old model end with it.
	/// </summary>
	public void RemoveAllBuffIcon()
	{
		RemoveAllBuff();
	}
}
