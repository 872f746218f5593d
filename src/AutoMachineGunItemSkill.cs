/*
 * Item skill that plays the grenade clip and then places a timed AutoMachineGun object beside the
 * character. StartSkill freezes the character, hides its guns and starts WaitForAnimEnd.
 * WaitForAnimEnd spawns the gun after 0.8 seconds, restores the guns and movement when the clip
 * ends, and calls EndSkill after the item's duration. The skill stays unavailable from StartSkill
 * until that final EndSkill.
 */
using UnityEngine;
using System.Collections;

//自动机枪
public class AutoMachineGunItemSkill : ItemSkillBase
{
    float duration;
    float cd;
    float dmgPerBullet;
    float timeLeft;

    public AutoMachineGunItemSkill(ItemData itemData, SpecialSkillsController controller):base(itemData, controller)
	{
    }

	protected override void InitialParameters()
	{
        // Handed to each spawned AutoMachineGun as its damage per bullet.
        dmgPerBullet = itemData.BaseDmg;
        duration = itemData.Duration;
	}

	public override void StartSkill()
	{
        CharacterStatus cs = controller.GetComponent<CharacterStatus>();
        cs.PlayCharSoundFX(cs.adiSkills[0]);

        // The clip plays on layer 8 from its start and blends in over 0.1 seconds; a missing clip
        // skips only the animation, not the skill.
        AnimationState state = controller.animation["grenade"];
        if (state != null)
        {
            state.layer = 8;
            state.time = 0;
            controller.animation.Blend("grenade", 1f, 0.1f);
        }
        controller.rigidbody.isKinematic = true;
        controller.GetComponent<PlayerMovementMoter>().IsActive = false;

        foreach (Transform t in controller.GetComponent<Weapon>().gunTransforms)
        {
            if (t)
            {
                foreach (Renderer r in t.GetComponentsInChildren<Renderer>())
                {
                    r.enabled = false;
                }
            }
        }
        controller.StartCoroutine(WaitForAnimEnd());


        timeLeft =duration;
        active = true;
        avaliable = false;
	}

    public override void EndSkill()
    {
        active = false;
        avaliable = true;
    }

    IEnumerator WaitForAnimEnd()
    {
        yield return new WaitForSeconds(0.8f);

        GameObject machineGun = VelteLix.GamePool.spawn("Skill/AutoMachineGun");
        // The local offset (0.3, 0, 0.3) puts the gun slightly to the right of and in front of the
        // character, and the copied Euler angles make it face the same way.
        machineGun.transform.position = controller.transform.TransformPoint(new Vector3(0.3f, 0, 0.3f));
        machineGun.transform.eulerAngles = controller.transform.eulerAngles;
        DestroyInTime autoDestroy = machineGun.GetComponent<DestroyInTime>();
        if (autoDestroy == null)
        {
            autoDestroy = machineGun.AddComponent<DestroyInTime>();
        }
        // The lifetime is set to the skill duration on every spawn, and DestroyInTime is added
        // when the pooled object lacks it.
        autoDestroy.timeLength = duration;
        autoDestroy.RefreshTime();

        machineGun.GetComponent<AutoMachineGun>().dmgPerBullet = dmgPerBullet;
        machineGun.GetComponent<AutoMachineGun>().atkApplier = controller.gameObject;


        if (controller.animation["grenade"] != null)
        {
            // Waits out the rest of the clip: a 1.5 second clip means 0.7 more seconds here, so
            // the freeze lasts as long as the clip.
            yield return new WaitForSeconds(controller.animation["grenade"].length - 0.8f);
        }

        foreach (Transform t in controller.GetComponent<Weapon>().gunTransforms)
        {
            if (t)
            {
                foreach (Renderer r in t.GetComponentsInChildren<Renderer>())
                {
                    if (r.name != "MuzzleFlash")
                    {
                        r.enabled = true;
                    }
                }
            }
        }

        // A character that died during the animation stays frozen.
        if (controller.GetComponent<CharacterStatus>().alive)
        {
            controller.rigidbody.isKinematic = false;
            controller.GetComponent<PlayerMovementMoter>().IsActive = true;
        }
        

        controller.OnEndSkillAnimation();

        // With a 1.5 second clip and a 10 second duration, EndSkill runs 11.5 seconds after
        // StartSkill.
        yield return new WaitForSeconds(duration);

        EndSkill();
    }
}
