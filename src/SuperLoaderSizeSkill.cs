/*
 * Raises the weapon's loader size percentage by param[0] on start and lowers it by the same amount
 * on end. The Weapon is fetched in StartSkill, so EndSkill needs a prior start. There is no timer,
 * and progress always reads 1.
 */
using UnityEngine;

public class SuperLoaderSizeSkill : SkillBase {
    float sizeIncreasePer;
    Weapon weapon;

    public SuperLoaderSizeSkill(int level, SkillData skillData, SpecialSkillsController controller) :
        base(level, skillData, controller) {
    }

    protected override void InitialParameters() {
        sizeIncreasePer = param[0];
    }


    public override void StartSkill() {
        Debug.Log("SuperLoaderSizeSkill start");
        weapon = controller.GetComponent<Weapon>();
        weapon.buffAttribute.loaderSizePer += sizeIncreasePer;
        active = true;
        avaliable = false;
    }

    public override void UpdateSkill() {
        base.UpdateSkill();
    }

    public override void EndSkill() {
        weapon.buffAttribute.loaderSizePer -= sizeIncreasePer;
        active = false;
    }

    public override float DurationPercentage {
        get { return 1; }
    }
}
