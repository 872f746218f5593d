/*
 * Adds param[0] to the weapon's damage-per-bullet percentage on start and removes it on end. The
 * Weapon is fetched in StartSkill, so EndSkill must follow a start. Progress always reads 1.
 */
using UnityEngine;

public class SuperAtkSkill : SkillBase {
    float atkPer;
    Weapon weapon;

    public SuperAtkSkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        atkPer = param[0];
    }


    public override void StartSkill() {
        weapon = controller.GetComponent<Weapon>();
        weapon.buffAttribute.dmgPerBulletPer += atkPer;
        active = true;
        avaliable = false;
    }

    public override void UpdateSkill() {
        base.UpdateSkill();
    }

    public override void EndSkill() {
        weapon.buffAttribute.dmgPerBulletPer -= atkPer;
        active = false;
    }

    public override float DurationPercentage {
        get { return 1; }
    }
}
