using UnityEngine;

/// <summary>
/// A hero skill at one level. The subclass reads its numbers from param in InitialParameters and
/// sets active while it runs and avaliable false when it starts; the cooldown, shortened by the
/// hero's cdTimePer, starts with the skill and the skill is ready again once it is over and the
/// skill has ended. Skills of type 0 are passive: they start when added and never cool down.
/// </summary>
public abstract class SkillBase
{
	protected int level;
	protected SkillData skillData;
	protected SpecialSkillsController controller;
	protected float[] param;

	protected bool active;
	protected bool avaliable = true;

	private float cdTime;
	private float cdLeft;
	private float duration;
	private float activeTime;

	protected SkillBase(int level, SkillData skillData, SpecialSkillsController controller)
	{
		this.level = level;
		this.skillData = skillData;
		this.controller = controller;
		this.param = skillData.GetParams(level);
		this.duration = skillData.GetDuration(level);
		InitialParameters();
	}

	public int SkillID
	{
		get { return skillData.SkillID; }
	}

	public int Level
	{
		get { return level; }
	}

	public bool Passive
	{
		get { return skillData.SkillType == 0; }
	}

	public bool Active
	{
		get { return active; }
	}

	public bool Avaliable
	{
		get { return avaliable; }
	}

	/// <summary>
	/// Cooldown progress from 0 to 1.
	/// </summary>
	public float CDPercentage
	{
		get {
			if (cdTime <= 0)
			{
				return 1;
			}
			return Mathf.Clamp01(1 - cdLeft / cdTime);
		}
	}

	/// <summary>
	/// How much of the skill's run is over, from 0 to 1.
	/// </summary>
	public abstract float DurationPercentage { get; }

	protected abstract void InitialParameters();

	public abstract void StartSkill();

	public abstract void EndSkill();

	/// <summary>
	/// Starts the skill and its cooldown.
	/// </summary>
	public void UseSkill()
	{
		CharacterStatus status = controller.GetComponent<CharacterStatus>();
		float cdPer = status != null ? status.buffAttribute.cdTimePer : 1f;
		cdTime = skillData.GetCdTime(level) * cdPer;
		cdLeft = cdTime;
		activeTime = 0;
		StartSkill();
	}

	/// <summary>
	/// Called every frame by the SpecialSkillsController: a skill with a Duration in the table ends
	/// when it has run that long, and the cooldown counts down.
	/// </summary>
	public virtual void UpdateSkill()
	{
		if (Passive || avaliable)
		{
			return;
		}
		if (active && duration > 0)
		{
			activeTime += Time.deltaTime;
			if (activeTime >= duration)
			{
				EndSkill();
			}
		}
		if (cdLeft > 0)
		{
			cdLeft -= Time.deltaTime;
		}
		if (cdLeft <= 0 && !active)
		{
			avaliable = true;
		}
	}
}
