/*
 * Raises the character's movement speed percentage by param[0] for a one-second timer and pushes
 * the recomputed MSpeed into the movement component. EndSkill subtracts the same percentage and
 * pushes MSpeed again, so start and end calls must pair to leave speed unchanged.
 */
using UnityEngine;
using System.Collections;

public class SpeedFastSkill : SkillBase {
    float speedIncreasePer;
    float duration;

    CharacterStatus status;
    BuffBase buff;
    GameObject fx;

    float timeLeft;
    public SpeedFastSkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        speedIncreasePer = param[0];
        // The duration is fixed at one second whatever the params hold, so DurationPercentage
        // rises from 0 to 1 over about one second of updates.
        duration = 1f;
    }


    public override void StartSkill() {
        Debug.Log("SpeedFastSkill start");
        status = controller.GetComponent<CharacterStatus>();
        status.buffAttribute.mSpeedPer += speedIncreasePer;
        // Setting WalkSpeed also rescales the speed of the walk and run clips.
        controller.GetComponent<PlayerMovementMoter>().WalkSpeed = status.MSpeed;

        timeLeft = duration;
        active = true;
        avaliable = false;
        
    }

    public override void UpdateSkill() {
        base.UpdateSkill();
        if (!active) return;

        if (timeLeft > 0) {
            timeLeft -= Time.deltaTime;
            if (buff != null) buff.duration = timeLeft;
        } else {
            EndSkill();
        }
    }

    public override void EndSkill() {
        status.buffManager.RemoveBuff(PlayerBuff.SpeedFast);
        status.buffAttribute.mSpeedPer -= speedIncreasePer;
        controller.GetComponent<PlayerMovementMoter>().WalkSpeed = status.MSpeed;
        active = false;
        VelteLix.GamePool.despawn(fx);
    }

    IEnumerator WaitForAnimationEnd(float time) {
        yield return new WaitForSeconds(time);
        controller.OnEndSkillAnimation();
    }

    public override float DurationPercentage {
        get { return 1 - timeLeft / duration; }
    }
}
