/*
 * Adds param[0] to the character's buff defence on start and subtracts the same amount on end.
 * Each StartSkill must therefore be paired with one EndSkill to leave defence where it was. There
 * is no timer, and progress always reads 1.
 */
using UnityEngine;

public class HardDefendSkill : SkillBase {
    float extraDef;

    CharacterStatus status;

    public HardDefendSkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        extraDef = param[0];
    }


    public override void StartSkill() {
        Debug.Log("HardDefendSkill start");
        status = controller.GetComponent<CharacterStatus>();
        status.buffAttribute.def += extraDef;
        active = true;
        avaliable = false;

    }

    public override void UpdateSkill() {
        base.UpdateSkill();
    }

    public override void EndSkill() {
        status.buffAttribute.def -= extraDef;
        active = false;
    }

    public override float DurationPercentage {
        get { return 1; }
    }
}
