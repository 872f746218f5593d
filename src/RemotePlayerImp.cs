/*
 * Applies gameplay events for a player controlled elsewhere straight to local components, without
 * further checks. Skills and items go to the skill controller. Buffs are built from their ID and
 * added to the buff manager. Heals, damage, level-ups, gold and kills update the character state
 * or the statistics.
 */
using UnityEngine;
using VelteLix;

public class RemotePlayerImp : PlayerControllerImp {
    #region public
    public override void InitPlayer(GamingCharData charData, bool showUI = true, bool isTryOn = false) {
        charState.ReloadData(charData);
        InitPlayerComponentsSetting();
    }

    public override void OnUseItem(int itemID) {
        skillController.UseItem(itemID);
    }

    public override void OnUseSkill(int skillID, int skillLevel) {
        skillController.UseSkill(skillID, skillLevel);
    }

    public override void OnGetBuff(PlayerBuff buffID, float duration, float buffValue) {
        BuffBase buff = BuffBase.GetBuffInstance(buffID, charState);
        buff.duration = duration;
        buff.buffValue = buffValue;
        buffManager.AddBuff(buff);
    }

    public override void OnGetHeal(int healHp) {
        charState.OnHpRecovery(healHp);
    }

    public override void OnGetHurt(float damage, int effect, GameObject applier) {		
        // The character state first adjusts the damage using the effect and the applier, and only
        // the adjusted amount is accepted.
        float realDamage = charState.ProcessDamageInfo(damage, effect,applier);
        charState.AcceptDamage(realDamage, effect);
    }

    /// <summary>
    /// Dying freezes physics, disables the collider, movement, shooting and the skill controller,
    /// and starts the death animation. OnResurrection does not directly turn any of these back on.
    /// </summary>
    public override void OnProcessDying() {
        playerStatistics.OnDeath();
        GetComponent<PlayerAnimation>().OnStartDying();
        rigidbody.isKinematic = true;
        collider.enabled = false;
        GetComponent<PlayerMovementMoter>().IsActive = false;
        GetComponent<Weapon>().OnStopShooting();
        GetComponent<SpecialSkillsController>().enabled = false;
    }

	public	override void OnResurrection() {
		charState.CharacterResurrect();
	}

    public override void OnPlayerLevelUp(int level) {
        charState.OnLevelUp(level);
    }

    public override void OnGetGold(int gold) {
        playerStatistics.OnCollectGold(gold);
    }

    public override void OnKillZombie(int exp) {
        playerStatistics.OnKilledZombie();
    }
    #endregion
}
