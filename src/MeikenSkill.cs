/*
 * Instantly heals the player by param[0] hit points, capped at MaxHp. While healing it plays the
 * skill_5015 clip and spawns a pooled child effect one unit above the player. The guns are hidden
 * and movement is locked for the clip. A coroutine waits out the clip length and then calls
 * EndSkill. EndSkill shows the guns again, restores movement for a living player, notifies the
 * controller and returns the effect to the pool.
 */
using UnityEngine;
using System.Collections;

public class MeikenSkill : SkillBase {
    int healHp;
    GameObject fx;

    public MeikenSkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        // The heal is truncated to an int, so 25.9 becomes 25.
        healHp = (int)param[0];
    }


    public override void StartSkill() {
        AnimationState state = controller.animation["skill_5015"];
        if (state != null) {
            state.layer = 8;
            state.time = 0;
            controller.animation.Blend("skill_5015", 1, 0.1f);
        }

        controller.rigidbody.isKinematic = true;
        controller.GetComponent<PlayerMovementMoter>().IsActive = false;
        fx = VelteLix.GamePool.spawn("Skill/SkillFX_5015", true);
        fx.transform.parent = controller.transform;
        fx.transform.localPosition = new Vector3(0, 1, 0);


        //枪隐藏
        foreach (Transform gun in controller.GetComponent<Weapon>().gunTransforms) {
            if (gun) {
                Renderer[] renderers = gun.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers) {
                    r.enabled = false;
                }
            }
        }
        CharacterStatus status = controller.GetComponent<CharacterStatus>();

        status.PlayCharSoundFX(status.adiSkills[1]);

        // Example: a player at 80 of 100 HP healed by 30 reaches 110, which is then clamped to
        // 100.
        status.CurrentHp += healHp;
        if (status.CurrentHp > status.MaxHp)
            status.CurrentHp = status.MaxHp;
        avaliable = false;
        // Started last: with no clip, EndSkill runs at once and shows the guns hidden above again.
        controller.StartCoroutine(WaitForAnimEnd());
    }

    public override void UpdateSkill() {
        base.UpdateSkill();
    }

    public override void EndSkill() {
        //枪重现
        foreach (Transform gun in controller.GetComponent<Weapon>().gunTransforms) {
            if (gun) {
                Renderer[] renderers = gun.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers) {
                    // Renderers named MuzzleFlash stay disabled; every other gun renderer that
                    // StartSkill hid is turned back on.
                    if (r.name != "MuzzleFlash")
                        r.enabled = true;
                }
            }
        }

        // A player who died during the clip keeps kinematic physics and stays unable to move.
        if (controller.GetComponent<CharacterStatus>().alive) {
            controller.rigidbody.isKinematic = false;
            controller.GetComponent<PlayerMovementMoter>().IsActive = true;
        }
        active = false;
        controller.OnEndSkillAnimation();
        if (fx) VelteLix.GamePool.despawn(fx);
    }

    IEnumerator WaitForAnimEnd() {
        if (controller.animation["skill_5015"] != null)
            yield return new WaitForSeconds(controller.animation["skill_5015"].length);
        EndSkill();
    }

    public override float DurationPercentage {
        get { return 1; }
    }
}
