/*
 * Places a landmine near the player. StartSkill plays the skill_5006 clip and a sound, hides the
 * guns, locks physics and movement, pushes a BattleScene message and starts a coroutine. After
 * 0.264 s the coroutine spawns a pooled landmine and sets its maximum damage, radius and owner. It
 * then waits out the rest of the clip and calls EndSkill, which restores the guns, movement and
 * the controller's animation state.
 */
using UnityEngine;
using System.Collections;

public class MineZoneSkill : SkillBase {
    int dmg;
    float radius;
    GameObject minePrefab;

    public MineZoneSkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        // param[0] is the mine's maximum damage, truncated to an int; param[1] is its radius.
        dmg = (int)param[0];
        radius = param[1];
        minePrefab = SceneTools.LoadResources("Skill/Landmine") as GameObject;
    }

    public override void StartSkill() {
        Debug.Log("MineZoneSkill start");

        CharacterStatus status = controller.GetComponent<CharacterStatus>();
        status.PlayCharSoundFX(status.adiSkills[1]);


        AnimationState state = controller.animation["skill_5006"];
        if (state != null) {
            state.layer = 8;
            state.time = 0;
            controller.animation.Blend("skill_5006", 1, 0.1f);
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
        CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("BattleScene").GetScript("MineZoneSkill"), true, false, true);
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
                    if (r.name != "MuzzleFlash")
                        r.enabled = true;
                }
            }
        }

        // A player who died while placing the mine stays frozen.
        if (controller.GetComponent<CharacterStatus>().alive) {
            controller.rigidbody.isKinematic = false;
            controller.GetComponent<PlayerMovementMoter>().IsActive = true;
        }
        active = false;
        controller.OnEndSkillAnimation();
    }

    IEnumerator WaitForThrowAnimation() {
        yield return new WaitForSeconds(0.264f);

        GameObject mine = VelteLix.GamePool.spawn(minePrefab, true);
        // TransformPoint follows the player's position, rotation and scale. The mine lands half a
        // unit to the right, 0.6 forward and 0.1 up from the player, relative to the player's
        // facing.
        mine.transform.position = controller.transform.TransformPoint(new Vector3(0.5f, 0.1f, 0.6f));
        mine.GetComponent<Landmine>().maxDmg = dmg;
        mine.GetComponent<Landmine>().radius = radius;
        mine.GetComponent<Landmine>().setter = controller.gameObject;
        // Subtracting the 0.264 s already waited makes EndSkill run at the end of the clip. If
        // there is no clip, EndSkill runs right after the spawn.
        if (controller.animation["skill_5006"] != null)
            yield return new WaitForSeconds(controller.animation["skill_5006"].length - 0.264f);
        EndSkill();
    }

    public override float DurationPercentage {
        get { return 1; }
    }
}
