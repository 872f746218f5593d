/*
 * Grants a damage-absorbing shield for a limited time. StartSkill plays the skill_5012 clip with a
 * sound and locks movement until the clip ends. It also adds a ShieldBuff whose value is the
 * absorb amount and whose duration is the skill duration. UpdateSkill counts timeLeft down and
 * ends the skill once DurationPercentage reaches 1. That happens when time runs out, when the
 * shield is used up, or when the shield buff is gone; EndSkill then removes the buff.
 */
using UnityEngine;
using System.Collections;

public class DmgAbsorbSkill : SkillBase {
    float absorbAmount;
    float duration;

    CharacterStatus status;
    float timeLeft;

    GameObject fx;

    BuffBase buff;

    public DmgAbsorbSkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        // param[0] is the shield amount and param[1] is its duration in seconds.
        absorbAmount = param[0];
        duration = param[1];
    }

    public override void StartSkill() {
        status = controller.GetComponent<CharacterStatus>();

        status.PlayCharSoundFX(status.adiSkills[0]);

        AnimationState state = controller.animation["skill_5012"];
        if (state != null) {
            state.layer = 8;
            state.time = 0;
            controller.animation.Blend("skill_5012", 1, 0.1f);
        }

        controller.rigidbody.isKinematic = true;
        controller.GetComponent<PlayerMovementMoter>().IsActive = false;

        controller.StartCoroutine(WaitForAnimEnd());

        ShieldBuff buff = new ShieldBuff(status);
        buff.buffValue = absorbAmount;
        buff.duration = duration;
        status.buffManager.AddBuff(buff);

        timeLeft = duration;

        active = true;
        avaliable = false;
    }

    IEnumerator WaitForAnimEnd() {
        if (controller.animation["skill_5012"] != null)
            yield return new WaitForSeconds(controller.animation["skill_5012"].length);
        if (controller.GetComponent<CharacterStatus>().alive) {
            controller.rigidbody.isKinematic = false;
            controller.GetComponent<PlayerMovementMoter>().IsActive = true;
        }
        controller.OnEndSkillAnimation();
    }

    public override void UpdateSkill() {
        base.UpdateSkill();
        if (!active) return;

        if (timeLeft > 0) {
            timeLeft -= Time.deltaTime;
        }
        if (DurationPercentage >= 1) {
            EndSkill();
        }
    }

    public override void EndSkill() {
        status.buffManager.RemoveBuff(PlayerBuff.DmgAbsorb);
        active = false;
    }

    public override float DurationPercentage {
        get {
            // Reports whichever is more used up, the time or the shield. For example, a duration
            // of 10 with 6 s left (ratio 0.6) and 30 of 100 shield left (ratio 0.3) gives 1 - 0.3
            // = 0.7.
            if(status.buffManager.HasBuff(PlayerBuff.DmgAbsorb))
                return 1 - Mathf.Min((timeLeft / duration), (((ShieldBuff)status.buffManager.GetBuffData(PlayerBuff.DmgAbsorb)).buffValue / absorbAmount));
            return 1;
        }
    }
}
