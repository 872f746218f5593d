using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the hero's skills and battle items, starts them when used and updates them every frame.
/// Passive skills (type 0) start as soon as they are added. Skills and items are made by id; an
/// item without a class of its own is thrown, except the health pack.
/// </summary>
public class SpecialSkillsController : MonoBehaviour
{
	/// <summary>
	/// 血包
	/// </summary>
	public const int HealItemID = 2007;

	private Dictionary<int, SkillBase> skills = new Dictionary<int, SkillBase>();
	private Dictionary<int, ItemSkillBase> itemSkills = new Dictionary<int, ItemSkillBase>();

	void Update()
	{
		foreach (SkillBase skill in new List<SkillBase>(skills.Values))
		{
			skill.UpdateSkill();
		}
	}

	/// <summary>
	/// Adds the skill at the level given, replacing the same skill at another level.
	/// </summary>
	public void AddSkill(SkillData skillData, int level)
	{
		if (skillData == null)
		{
			return;
		}
		SkillBase old;
		if (skills.TryGetValue(skillData.SkillID, out old))
		{
			if (old.Level == level)
			{
				return;
			}
			if (old.Active || old.Passive)
			{
				old.EndSkill();
			}
			skills.Remove(skillData.SkillID);
		}
		SkillBase skill = CreateSkill(skillData, level);
		if (skill == null)
		{
			Debug.Log("no skill class for skillID:" + skillData.SkillID);
			return;
		}
		skills.Add(skillData.SkillID, skill);
		if (skill.Passive)
		{
			skill.UseSkill();
		}
	}

	public void AddItemSkill(ItemData itemData)
	{
		if (itemData == null || itemSkills.ContainsKey(itemData.ItemID))
		{
			return;
		}
		itemSkills.Add(itemData.ItemID, CreateItemSkill(itemData));
	}

	public bool CanUseSkill(int skillID)
	{
		SkillBase skill;
		return enabled && skills.TryGetValue(skillID, out skill) && !skill.Passive && skill.Avaliable;
	}

	/// <summary>
	/// An item not added yet can be used; it is added on use.
	/// </summary>
	public bool CanUseItem(int itemID)
	{
		ItemSkillBase item;
		if (!enabled)
		{
			return false;
		}
		return !itemSkills.TryGetValue(itemID, out item) || item.Avaliable;
	}

	public void UseSkill(int skillID, int level)
	{
		SkillBase skill = GetSkill(skillID);
		if (skill == null || skill.Level != level)
		{
			AddSkill(StaticGameData.GetSkillData(skillID), level);
			skill = GetSkill(skillID);
		}
		if (skill == null || skill.Passive || !skill.Avaliable)
		{
			OnEndSkillAnimation();
			return;
		}
		skill.UseSkill();
	}

	public void UseItem(int itemID)
	{
		if (!itemSkills.ContainsKey(itemID))
		{
			AddItemSkill(StaticGameData.GetItem(itemID));
		}
		ItemSkillBase item = GetItemSkill(itemID);
		if (item == null || !item.Avaliable)
		{
			OnEndSkillAnimation();
			return;
		}
		item.StartSkill();
	}

	public SkillBase GetSkill(int skillID)
	{
		SkillBase skill;
		skills.TryGetValue(skillID, out skill);
		return skill;
	}

	public ItemSkillBase GetItemSkill(int itemID)
	{
		ItemSkillBase item;
		itemSkills.TryGetValue(itemID, out item);
		return item;
	}

	/// <summary>
	/// Ends whatever is running and forgets all skills and items.
	/// </summary>
	public void RemoveSkills()
	{
		foreach (SkillBase skill in skills.Values)
		{
			if (skill.Active || skill.Passive)
			{
				skill.EndSkill();
			}
		}
		skills.Clear();
		itemSkills.Clear();
	}

	/// <summary>
	/// A skill's or item's animation is over: the hero may use the next one.
	/// </summary>
	public void OnEndSkillAnimation()
	{
		PlayerControllerImp imp = GetComponent<PlayerControllerImp>();
		if (imp != null)
		{
			imp.OnUnlockSkill();
		}
	}

	private SkillBase CreateSkill(SkillData data, int level)
	{
		switch (data.SkillID)
		{
			case 5001:
				return new SuperAtkSkill(level, data, this);
			case 5002:
				return new SuperLoaderSizeSkill(level, data, this);
			case 5003:
			case 5012:
				return new DmgAbsorbSkill(level, data, this);
			case 5004:
			case 5017:
				return new FastShootSkill(level, data, this);
			case 5006:
				return new MineZoneSkill(level, data, this);
			case 5007:
			case 5015:
				return new MeikenSkill(level, data, this);
			case 5008:
				return new SpeedFastSkill(level, data, this);
			case 5009:
				return new CDReduceSkill(level, data, this);
			case 5010:
				return new BombingZoneSkill(level, data, this);
			case 5011:
				return new TeddyDecoySkill(level, data, this);
			case 5014:
				return new HardDefendSkill(level, data, this);
			case 5016:
				return new RedSmokeSkill(level, data, this);
			case 5020:
				return new AutoMachineGunSkill(level, data, this);
			default:
				return null;
		}
	}

	private ItemSkillBase CreateItemSkill(ItemData data)
	{
		switch (data.ItemID)
		{
			case HealItemID:
				return new HealItemSkill(data, this);
			case 2009:
				return new AutoMachineGunItemSkill(data, this);
			case 2010:
				return new BombingZoneItemSkill(data, this);
			case 2011:
				return new TeddyDecoyItemSkill(data, this);
			case 2012:
				return new GatherGold2ItemSkill(data, this);
			case 2013:
				return new GatherGold1ItemSkill(data, this);
			case 2014:
				return new ExtraGold4ItemSkill(data, this);
			default:
				return new ThrowItemSkill(data, this);
		}
	}
}
