/*
 * Speeds up shooting for a set time. StartSkill adds a ShootFast buff, plays the animation with
 * the player frozen, raises the weapon's cdTimePer by speedRate and attaches an effect to the
 * player. UpdateSkill counts timeLeft down and copies it into the buff's duration. EndSkill
 * subtracts the same speedRate, calls ChangeCDTime again and despawns the effect. The
 * WaitForAnimEnd coroutine only frees the player once the animation is over.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class FastShootSkill : SkillBase
{
    private float speedRate;
    private float duration;
    private GameObject fx;
    private Weapon weapon;
    private float timeLeft;
    private BuffBase shootBuff;

    public FastShootSkill(int level, SkillData skillData, SpecialSkillsController controller)
        : base(level, skillData, controller)
    {
    }

    public override float DurationPercentage
    {
        get
        {
            return 1 - timeLeft / duration;
        }
    }

    protected override void InitialParameters()
    {
        speedRate = param[0];
        duration = param[1];
    }

    public override void StartSkill()
    {
        shootBuff = controller.GetComponent<PlayerBuffManager>().AddBuff(PlayerBuff.ShootFast, duration);
        shootBuff.duration = duration;
		AnimationState s1 = controller.animation["skill_5017"];
		if (s1 != null) {
			s1.layer = 8;
			s1.time = 0;
			controller.animation.Blend("skill_5017", 1.0f, 0.1f);
		}
		
        controller.rigidbody.isKinematic = true;
		controller.GetComponent<PlayerMovementMoter>().IsActive = false;
		
		controller.StartCoroutine (WaitForAnimEnd());
		
        weapon = controller.GetComponent<Weapon>();
        // The change is additive, so EndSkill must subtract exactly speedRate to undo it.
        // ChangeCDTime follows each change to cdTimePer, both here and in EndSkill.
        weapon.buffAttribute.cdTimePer += speedRate;
        weapon.ChangeCDTime();
        timeLeft = duration;
        fx = GamePool.spawn("Skill/SkillFX_5017",true);
        // The effect is parented to the player at its origin so that it moves with them.
        fx.transform.parent = controller.transform;
        fx.transform.localPosition = Vector3.zero;
        active = true;
        avaliable = false;
    }

    public override void UpdateSkill()
    {
        base.UpdateSkill();
        if (!active)
        {
            return;
        }
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            // This keeps the buff's remaining time in step with the skill's own countdown.
            shootBuff.duration = timeLeft;
        }
        else
        {
            EndSkill();
        }
    }

    public override void EndSkill()
    {
        weapon.buffAttribute.cdTimePer -= speedRate;
        weapon.ChangeCDTime();
        GamePool.despawn(fx);
        active = false;
    }

    private IEnumerator WaitForAnimEnd()
    {
		if (controller.animation["skill_5017"] != null) {
			// If the clip is missing, the player is released on the coroutine's first step.
			yield return new WaitForSeconds(controller.animation["skill_5017"].length);
		}
		
		if (controller.GetComponent<CharacterStatus>().alive) {
			controller.rigidbody.isKinematic = false;
        	controller.GetComponent<PlayerMovementMoter>().IsActive = true;
		}

		controller.OnEndSkillAnimation();
	}
}
