using UnityEngine;

/// <summary>
/// A pointer that also shows the target's health on its "Health" sprite. A permanent one stays
/// visible while the target is on screen.
/// </summary>
public class InstructedHealthObject : InstructedObject
{
	public bool permanent;

	private UISprite _health;

	public InstructedHealthObject(Transform target, GameObject instructUI)
		: base(target, instructUI)
	{
		Transform health = instructUI.transform.FindChild("Health");
		if (health != null)
		{
			_health = health.GetComponent<UISprite>();
		}
	}

	protected override bool ShowOnScreen
	{
		get { return permanent; }
	}

	/// <summary>
	/// Takes the health share from 0 to 1.
	/// </summary>
	public void SetHealthPercentage(float percent)
	{
		if (_health != null)
		{
			_health.fillAmount = Mathf.Clamp01(percent);
		}
	}
}
