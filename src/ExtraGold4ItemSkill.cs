/*
 * Item skill that adds an ExtraGoldBuff, with BaseDmg as its value, for the item's Duration. There
 * is no animation, so OnEndSkillAnimation is called at once.
 */
using UnityEngine;
using System.Collections;

public class ExtraGold4ItemSkill : ItemSkillBase
{
    public ExtraGold4ItemSkill(ItemData itemData, SpecialSkillsController controller) : base(itemData, controller)
    {
    }

    protected override void InitialParameters()
    {
    }

    public override void StartSkill()
    {
        base.StartSkill();

        ExtraGoldBuff buff = new ExtraGoldBuff(controller.GetComponent<CharacterStatus>());
        buff.buffValue = itemData.BaseDmg;
        buff.duration = itemData.Duration;
        controller.GetComponent<PlayerBuffManager>().AddBuff(buff);

        controller.StartCoroutine(WaitForBuffEnd());

        avaliable = false;

        controller.OnEndSkillAnimation();
    }

    public override void EndSkill()
    {
        avaliable = true;
    }


    /// <summary>
    /// The skill becomes available again only after the same Duration the buff lasts.
    /// </summary>
    IEnumerator WaitForBuffEnd()
    {
        yield return new WaitForSeconds(itemData.Duration);
        EndSkill();
    }
}
