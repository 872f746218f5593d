/*
 * Runs a timed bombing-zone skill. StartSkill plays the skill_5010 clip, hides the gun renderers,
 * freezes the player's physics and movement, and starts a coroutine that spawns a pooled zone
 * after 0.83 s. The coroutine gives the zone its owner, duration, per-missile damage and an area
 * size of 5. UpdateSkill counts timeLeft down from the duration and then calls EndSkill, which
 * only clears active. The coroutine restores the guns and movement on its own once the clip has
 * played, so the zone, the countdown and the pose each run on separate clocks.
 */
using UnityEngine;
using System.Collections;

public class BombingZoneSkill : SkillBase {
    GameObject bombZonePrefab;

    float timeLeft;

    float dmgPerMissle;
    float duration;

    public BombingZoneSkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        bombZonePrefab = SceneTools.LoadResources("Skill/BombingZone") as GameObject;
        // The param order is fixed: index 0 is the zone duration in seconds and index 1 is the
        // damage per missile.
        duration = param[0];
        dmgPerMissle = param[1];
    }

    public override void StartSkill() {
        Debug.Log("BombingZoneSkill start " + duration);
        AnimationState idle = controller.animation["skill_5010"];
        if (idle != null) {
            idle.layer = 8;
            idle.time = 0;
            controller.animation.Blend("skill_5010", 1, 0.1f);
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
        controller.StartCoroutine(WaitForThrowAnimation());
        active = true;
        avaliable = false;
        timeLeft = duration;

    }

    public override void UpdateSkill() {
        base.UpdateSkill();
        if (!active) return;

        // timeLeft can drop below zero by one frame's deltaTime, and EndSkill fires on the next
        // update after that.
        if (timeLeft > 0) {
            timeLeft -= Time.deltaTime;
        }
        else {
            EndSkill();
        }
    }

    public override void EndSkill() {
        active = false;
    }

    IEnumerator WaitForThrowAnimation() { 
        yield return new WaitForSeconds(0.83f);

        GameObject bombZone = VelteLix.GamePool.spawn(bombZonePrefab, true);
        // The offset is taken in camera space and then subtracted, so placement follows the view
        // rather than the player's facing. For example, with an unrotated camera the zone sits at
        // the player position plus (-2.5, 5, -5).
        bombZone.transform.position = controller.transform.position-Camera.mainCamera.transform.TransformDirection(new Vector3(2.5f, -5, 5));
        bombZone.GetComponent<BombingZone>().setter = controller.gameObject;
        bombZone.GetComponent<BombingZone>().duration = duration;
        bombZone.GetComponent<BombingZone>().dmgPerMissle = dmgPerMissle;
        bombZone.GetComponent<BombingZone>().areaSize = 5;
        // The first wait already took 0.83 s, so the second wait is the clip length minus 0.66 s.
        // With a 2 s clip, the guns come back about 2.17 s after the start.
        if (controller.animation["skill_5010"] != null)
            yield return new WaitForSeconds(controller.animation["skill_5010"].length - 0.66f);

        foreach (Transform gun in controller.GetComponent<Weapon>().gunTransforms) {
            if (gun) {
                Renderer[] renderers = gun.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers) {
                    if (r.name != "MuzzleFlash")
                        r.enabled = true;
                }
            }
        }
        // A player who died during the clip stays kinematic and cannot move.
        if (controller.GetComponent<CharacterStatus>().alive) {
            controller.rigidbody.isKinematic = false;
            controller.GetComponent<PlayerMovementMoter>().IsActive = true;
        }
        controller.OnEndSkillAnimation();
    }

    public override float DurationPercentage {
        // Rises from 0 at the start to 1 when timeLeft reaches 0. For example, a duration of 8
        // with 2 s left gives 0.75.
        get { return 1 - timeLeft / duration; }
    }
}
