/*
 * Throws a teddy bear decoy. StartSkill plays the skill_5011 clip, hides the guns, locks physics
 * and movement and starts a coroutine. After 0.264 s the coroutine spawns a pooled decoy just in
 * front of the player, gives it a forward impulse of 5 and passes it the duration. 0.367 s later
 * it signals the controller and restores the guns and movement. Meanwhile UpdateSkill runs a timer
 * of the duration plus 0.3 s and ends the skill when it drops below zero.
 */
using UnityEngine;
using System.Collections;

public class TeddyDecoySkill : SkillBase {
    float duration;
    GameObject teddyPrefab;
    float timeLeft;

    public TeddyDecoySkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        duration = param[0];
        teddyPrefab = SceneTools.LoadResources("Skill/TeddyBearDecoy") as GameObject;
    }

    public override void StartSkill() {
        AnimationState idle = controller.animation["skill_5011"];
        if (idle != null) {
            idle.layer = 8;
            idle.time = 0;
            controller.animation.Blend("skill_5011", 1, 0.1f);
        }
        //枪隐藏
        foreach (Transform gun in controller.GetComponent<Weapon>().gunTransforms) {
            if (gun) {
                Renderer[] renderers = gun.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers) {
                    r.enabled = false;
                }
            }
        }
        controller.rigidbody.isKinematic = true;
        controller.GetComponent<PlayerMovementMoter>().IsActive = false;
        // The extra 0.3 s makes DurationPercentage start below zero. For example, a duration of 10
        // gives 1 - 10.3/10 = -0.03.
        timeLeft = duration + 0.3f;
        controller.StartCoroutine(WaitForThrowAnimation());

        active = true;
        avaliable = false;
    }

    public override void UpdateSkill() {
        base.UpdateSkill();
        if (!active) return;

        if (timeLeft > 0) {
            timeLeft -= Time.deltaTime;
            // EndSkill runs in the same frame that the timer crosses below zero.
            if (timeLeft < 0)
                EndSkill();
        }
    }

    public override void EndSkill() {
        active = false;
    }

    IEnumerator WaitForThrowAnimation() {
        yield return new WaitForSeconds(0.264f);

        GameObject mine = VelteLix.GamePool.spawn(teddyPrefab, true);
        mine.transform.position = controller.transform.TransformPoint(new Vector3(0, 0, 0.2f));
        // The rotation is a fixed world yaw of 180 degrees, independent of the player's facing.
        // The position and impulse, by contrast, follow the player's transform.
        mine.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        mine.rigidbody.AddForce(controller.transform.TransformDirection(0, 0, 5), ForceMode.Impulse);
        mine.GetComponent<TeddyBear>().duration = duration;

        yield return new WaitForSeconds(0.367f);

        controller.OnEndSkillAnimation();

        foreach (Transform gun in controller.GetComponent<Weapon>().gunTransforms) {
            if (gun) {
                Renderer[] renderers = gun.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers) {
                    if (r.name != "MuzzleFlash")
                        r.enabled = true;
                }
            }
        }
        if (controller.GetComponent<CharacterStatus>().alive) {
            controller.rigidbody.isKinematic = false;
            controller.GetComponent<PlayerMovementMoter>().IsActive = true;
        }

    }

    public override float DurationPercentage {
        get { return 1 - timeLeft / duration; }
    }
}
