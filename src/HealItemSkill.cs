using UnityEngine;
using System.Collections;

/// <summary>
/// The health pack: heals the hero by the item's BaseDmg and is ready again after its Duration.
/// </summary>
public class HealItemSkill : ItemSkillBase
{
	public HealItemSkill(ItemData itemData, SpecialSkillsController controller) : base(itemData, controller)
	{
	}

	protected override void InitialParameters()
	{
	}

	public override void StartSkill()
	{
		base.StartSkill();
		PlayerController pc = controller.GetComponent<PlayerController>();
		if (pc != null)
		{
			pc.OnTryHpRecovery((int)itemData.BaseDmg);
		}
		controller.OnEndSkillAnimation();
		controller.StartCoroutine(WaitForReady());
	}

	public override void EndSkill()
	{
		active = false;
		avaliable = true;
	}

	IEnumerator WaitForReady()
	{
		yield return new WaitForSeconds(itemData.Duration);
		EndSkill();
	}
}
