/*
 * Casts a slowing red smoke. StartSkill plays the sound and animation, freezes the player, hides
 * the guns and starts WaitForAnimEnd. UpdateSkill counts timeLeft down, and EndSkill only clears
 * active. After the animation, the coroutine spawns the smoke area at the player with this skill's
 * duration, range and slow. It then shows the guns again, frees movement and calls
 * OnEndSkillAnimation.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class RedSmokeSkill : SkillBase
{
    private float duration;
    private float rate;
    private float range;
    private float timeLeft;
	
    public RedSmokeSkill(int level, SkillData skillData, SpecialSkillsController controller)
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
        range = param[0];
        // For example, a param[1] of 0.3 gives a rate of 0.7, which reaches the smoke trigger as
        // speedPer -0.7.
        rate = 1 - param[1];
        duration = param[2];
    }

    public override void StartSkill()
    {
		// load sound
		CharacterStatus status = controller.GetComponent<CharacterStatus>();
		status.PlayCharSoundFX(status.adiSkills[1]);
		
		AnimationState s1 = controller.animation["skill_5016"];
		if (s1 != null) {
			s1.layer = 8;
			s1.time = 0;
			controller.animation.Blend("skill_5016", 1.0f, 0.1f);
		}
		
        // The player is held in place until the coroutine releases them after the animation.
        controller.rigidbody.isKinematic = true;
		controller.GetComponent<PlayerMovementMoter>().IsActive = false;
		
		// hide weapons
		Weapon weapon = controller.GetComponent<Weapon>();
		foreach(Transform child in weapon.gunTransforms){
			if (child) {
				Renderer[] rens = child.GetComponentsInChildren<Renderer>();
				foreach(Renderer ren in rens){ ren.enabled = false; }	
			}
		}
		
		// start animation coroutine
		controller.StartCoroutine (WaitForAnimEnd());
		timeLeft = duration;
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
        }
        else
        {
            // This runs on the first frame at or below zero; clearing active makes later updates
            // return early.
            EndSkill();
        }
    }

    public override void EndSkill()
    {
        // smoke_red will end itself
        active = false;
    }
	
	private IEnumerator WaitForAnimEnd()
	{
		if (controller.animation["skill_5016"] != null) {
			// If the clip is missing, the smoke appears straight away.
			yield return new WaitForSeconds(controller.animation["skill_5016"].length);
		}
		
		// smoke_red has to be created after animation end
		GameObject smokeArea = GamePool.spawn("Skill/SkillFX_5016",true);
		smokeArea.transform.position = controller.transform.position;
        smokeArea.GetComponent<RedSmokeTrigger>().duration = duration;
        smokeArea.GetComponent<RedSmokeTrigger>().range = range;
        smokeArea.GetComponent<RedSmokeTrigger>().speedPer = -rate;
		
		// show weapons
		Weapon weapon = controller.GetComponent<Weapon>();
		foreach(Transform child in weapon.gunTransforms){
			if (child) {
				Renderer[] rens = child.GetComponentsInChildren<Renderer>();
				foreach(Renderer ren in rens){ 
				// MuzzleFlash renderers are not turned back on.
				if(ren.name != "MuzzleFlash")
					ren.enabled = true;	
				}
			}
		}

		// Only a player who is still alive gets movement back.
		if (controller.GetComponent<CharacterStatus>().alive) {
			controller.rigidbody.isKinematic = false;
        	controller.GetComponent<PlayerMovementMoter>().IsActive = true;
		}

		controller.OnEndSkillAnimation();
	}
}
