using UnityEngine;

/// <summary>
/// What a battle item does when used. The subclass sets avaliable false while the item works and
/// true again in EndSkill; the button stays locked until then.
/// </summary>
public abstract class ItemSkillBase
{
	protected ItemData itemData;
	protected SpecialSkillsController controller;

	protected bool active;
	protected bool avaliable = true;

	protected ItemSkillBase(ItemData itemData, SpecialSkillsController controller)
	{
		this.itemData = itemData;
		this.controller = controller;
		InitialParameters();
	}

	public int SkillID
	{
		get { return itemData.ItemID; }
	}

	public bool Avaliable
	{
		get { return avaliable; }
	}

	public bool Active
	{
		get { return active; }
	}

	protected abstract void InitialParameters();

	/// <summary>
	/// Marks the item as in use.
	/// </summary>
	public virtual void StartSkill()
	{
		active = true;
		avaliable = false;
	}

	public abstract void EndSkill();
}
