/*
 * Applies a cooldown-reduction buff by writing 1 - cdReduce into the character's cdTimePer while
 * active, and EndSkill resets it to 1.
 */
using UnityEngine;
using VelteLix;

public class CDReduceSkill : SkillBase
{
    private float cdReduce;

    public CDReduceSkill(int level, SkillData skillData, SpecialSkillsController controller)
        : base(level, skillData, controller)
    {
    }

    public override float DurationPercentage
    {
        get
        {
            return 1;
        }
    }

    protected override void InitialParameters()
    {
        cdReduce = param[0];
    }

    public override void StartSkill()
    {
        // This overwrites the value rather than adding to it: a cdReduce of 0.2 gives 0.8.
        // DurationPercentage stays at 1 the whole time.
        controller.GetComponent<CharacterStatus>().buffAttribute.cdTimePer = 1 - cdReduce; 
        active = true;
        avaliable = false;
    }

    public override void UpdateSkill()
    {
        base.UpdateSkill();
    }

    public override void EndSkill()
    {
        controller.GetComponent<CharacterStatus>().buffAttribute.cdTimePer = 1f;
        active = false;
    }
}
