/*
 * Runs a timed skill that plays an animation, freezes the player, hides the guns and, 0.8 seconds
 * in, places a pooled auto machine gun beside the player that fires with this skill's damage and
 * cooldown. StartSkill sets up the pose and starts the WaitForAnimEnd coroutine on the controller.
 * UpdateSkill counts timeLeft down and calls EndSkill once it reaches zero. The coroutine shows
 * the guns again and frees movement when the animation finishes, then calls OnEndSkillAnimation.
 * The turret's own lifetime is set to the same duration as the skill.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class AutoMachineGunSkill : SkillBase
{
	private float duration;
	private float cd;
	private float dmgPerBullet;
	
	private float timeLeft;
	
	public AutoMachineGunSkill(int level, SkillData skillData, SpecialSkillsController controller)
        : base(level, skillData, controller)
    {
    }
	
    public override float DurationPercentage
    {
        get
        {
            // This is the fraction of the duration already used: with duration 10 and timeLeft 2.5
            // it returns 0.75.
            return 1 - timeLeft / duration;
        }
    }

    protected override void InitialParameters()
    {
        // The param slots map in order to damage per bullet, the turret's fire cooldown and its
        // lifetime.
        dmgPerBullet = param[0]; 
        cd = param[1];
		duration = param[2];
    }

    public override void StartSkill()
    {
		// load sound
		CharacterStatus status = controller.GetComponent<CharacterStatus>();
		status.PlayCharSoundFX(status.adiSkills[0]);	
		
		// play player animation: skill_5020
		AnimationState s1 = controller.animation["skill_5020"];
		if (s1 != null) {
			s1.layer = 8;
			s1.time = 0;
			controller.animation.Blend("skill_5020", 1.0f, 0.1f);
		}
        // The player stays held in place until the coroutine turns physics and movement back on
        // after the animation.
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
		
		// start wait for animation end coroutine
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
            // EndSkill clears active, so later calls return early and EndSkill runs only once per
            // use.
            EndSkill();
        }
    }
	
    public override void EndSkill()
    {
        active = false;
    }
	
	private IEnumerator WaitForAnimEnd()
	{
		// wait for creation of AutoMachineGunHelper object
		yield return new WaitForSeconds(0.8f); // half of animation
		
		GameObject machineGun = GamePool.spawn("Skill/AutoMachineGun",true);
		// The turret stands 0.3 units right and 0.3 units forward of the player in the player's
		// local space, and it faces the same way.
		machineGun.transform.position =  controller.transform.TransformPoint(new Vector3(0.3f,0,0.3f));
		machineGun.transform.eulerAngles = controller.transform.eulerAngles;
		
		// set destroy time
		DestroyInTime autoDestroy = machineGun.GetComponent<DestroyInTime>();
		// A pooled object may already carry DestroyInTime, so that one is reused, otherwise one is
		// added; either way its lifetime equals the skill duration.
		if(autoDestroy == null)
			autoDestroy = machineGun.AddComponent<DestroyInTime>();
		autoDestroy.timeLength = duration;
		
		// set parameters
		machineGun.GetComponent<AutoMachineGun>().cdTime = cd;
		machineGun.GetComponent<AutoMachineGun>().dmgPerBullet = dmgPerBullet;
		machineGun.GetComponent<AutoMachineGun>().atkApplier = controller.gameObject;
		
		if (controller.animation["skill_5020"] != null) {
			// This waits out the rest of the animation after the 0.8 s already spent; if the clip
			// is missing, the guns reappear right after the spawn.
			yield return new WaitForSeconds(controller.animation["skill_5020"].length - 0.8f);
		}
		
		// show weapons
		Weapon weapon = controller.GetComponent<Weapon>();
		foreach(Transform child in weapon.gunTransforms){
			if (child) {
				Renderer[] rens = child.GetComponentsInChildren<Renderer>();
				foreach(Renderer ren in rens){ 
				// Every renderer was hidden at start, but the MuzzleFlash ones are not turned back
				// on here.
				if(ren.name != "MuzzleFlash")
					ren.enabled = true;	
				}
			}
		}
		
		// Only a player who is still alive gets physics and movement back.
		if (controller.GetComponent<CharacterStatus>().alive) {
			controller.rigidbody.isKinematic = false;
        	controller.GetComponent<PlayerMovementMoter>().IsActive = true;
		}

		controller.OnEndSkillAnimation();
	}
}
