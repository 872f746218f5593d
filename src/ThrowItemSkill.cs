using UnityEngine;
using System.Collections;
using VelteLix;

/// <summary>
/// A thrown item (molotov, grenade, mine): plays the throw, then throws the pooled
/// "Item/ItemSkill_id" forward, or lays it at the hero's feet when it is a Landmine; the FireBomb,
/// Grenade or Landmine on it does the item's BaseDmg for the hero.
/// </summary>
public class ThrowItemSkill : ItemSkillBase
{
	public ThrowItemSkill(ItemData itemData, SpecialSkillsController controller) : base(itemData, controller)
	{
	}

	protected override void InitialParameters()
	{
	}

	public override void StartSkill()
	{
		base.StartSkill();
		AnimationState state = controller.animation["grenade"];
		if (state != null)
		{
			state.layer = 8;
			state.time = 0;
			controller.animation.Blend("grenade", 1f, 0.1f);
		}
		controller.StartCoroutine(WaitForThrow());
	}

	public override void EndSkill()
	{
		active = false;
		avaliable = true;
	}

	IEnumerator WaitForThrow()
	{
		// The item leaves the hand 0.5 s into the throw.
		yield return new WaitForSeconds(0.5f);
		GameObject thrown = GamePool.spawn("Item/ItemSkill_" + itemData.ItemID, true);
		if (thrown != null)
		{
			thrown.transform.position = controller.transform.TransformPoint(new Vector3(0, 1f, 0.3f));
			thrown.transform.rotation = controller.transform.rotation;
			FireBomb fireBomb = thrown.GetComponent<FireBomb>();
			if (fireBomb != null)
			{
				fireBomb.dmg = itemData.BaseDmg;
				fireBomb.applier = controller.gameObject;
			}
			Grenade grenade = thrown.GetComponent<Grenade>();
			if (grenade != null)
			{
				grenade.dmg = itemData.BaseDmg;
				grenade.applier = controller.gameObject;
			}
			Landmine mine = thrown.GetComponent<Landmine>();
			if (mine != null)
			{
				// A mine is laid at the hero's feet instead of thrown.
				mine.maxDmg = (int)itemData.BaseDmg;
				mine.setter = controller.gameObject;
				thrown.transform.position = controller.transform.position;
			}
			else if (thrown.rigidbody != null)
			{
				thrown.rigidbody.AddForce(controller.transform.TransformDirection(0, 2, 6), ForceMode.Impulse);
			}
		}
		controller.OnEndSkillAnimation();
		yield return new WaitForSeconds(Mathf.Max(0.5f, itemData.Duration));
		EndSkill();
	}
}
