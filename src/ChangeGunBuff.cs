using UnityEngine;
using VelteLix;

/// <summary>
/// Hands the hero the gun with id buffValue for duration seconds. The swap builds a new hero model,
/// so the timed buff lives on the new model and, when the time is up, gives back the hero's own
/// gun. It times itself instead of ending automatically, so a model swap ending it does not swap
/// the gun back.
/// </summary>
public class ChangeGunBuff : BuffBase
{
	/// <summary>
	/// True on the model that already holds the borrowed gun.
	/// </summary>
	private bool _swapped;

	public ChangeGunBuff(CharacterStatus charState)
		:base(PlayerBuff.ChangeGun, charState)
	{
		auto = false;
	}

	public override string BuffInfo
	{
		get
		{
			WeaponData data = StaticGameData.GetWeaponData((int)this.buffValue);
			return data != null ? data.WeaponName : string.Empty;
		}
	}

	public override void OnBuffBegin()
	{
		if (_swapped)
		{
			base.OnBuffBegin();
			return;
		}
		GameObject newPlayer = CommonFunction.changeWeapon((int)this.buffValue);
		if (newPlayer == null)
		{
			return;
		}
		CharacterStatus newStatus = newPlayer.GetComponent<CharacterStatus>();
		ChangeGunBuff buff = new ChangeGunBuff(newStatus);
		buff._swapped = true;
		buff.buffValue = this.buffValue;
		buff.duration = this.duration;
		newStatus.buffManager.AddBuff(buff);
	}

	public override void OnBuffUpdate()
	{
		if (!_swapped || Time.time - startTime < duration)
		{
			return;
		}
		charState.buffManager.RemoveBuff(PlayerBuff.ChangeGun);
		if (charState.alive)
		{
			CommonFunction.changeWeapon(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
		}
	}

	/// <summary>
	/// Picking up another gun while one is borrowed only restarts the time.
	/// </summary>
	public override void RefreshBuff(BuffBase newBuff)
	{
		this.duration = newBuff.duration;
	}
}
