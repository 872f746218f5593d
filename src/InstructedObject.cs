using UnityEngine;
using VelteLix;

/// <summary>
/// A pointer on the battle HUD for a target in the scene (a goal, a boss). While the target is
/// off screen the pointer sits at the screen edge in its direction, its "Arrow" child turned
/// toward it; on screen the pointer is hidden.
/// </summary>
public class InstructedObject
{
	public Transform target;
	public GameObject instructUI;

	/// <summary>
	/// UI pixels kept between the pointer and the screen edge.
	/// </summary>
	protected float margin = 60f;

	protected Transform arrow;

	public InstructedObject(Transform target, GameObject instructUI)
	{
		this.target = target;
		this.instructUI = instructUI;
		this.arrow = instructUI.transform.FindChild("Arrow");
	}

	protected virtual bool ShowOnScreen
	{
		get { return false; }
	}

	public virtual void Update()
	{
		if (target == null || instructUI == null || Camera.main == null)
		{
			return;
		}
		Vector3 vp = Camera.main.WorldToViewportPoint(target.position);
		bool behind = vp.z < 0;
		if (behind)
		{
			vp.x = 1 - vp.x;
			vp.y = 1 - vp.y;
		}
		bool onScreen = !behind && vp.x >= 0 && vp.x <= 1 && vp.y >= 0 && vp.y <= 1;
		if (onScreen && !ShowOnScreen)
		{
			if (instructUI.activeSelf)
			{
				instructUI.SetActive(false);
			}
			return;
		}
		if (!instructUI.activeSelf)
		{
			instructUI.SetActive(true);
		}

		float halfW = CommonFunction.ScreenW * 0.5f;
		float halfH = CommonFunction.ScreenH * 0.5f;
		Vector2 pos = new Vector2((vp.x - 0.5f) * 2 * halfW, (vp.y - 0.5f) * 2 * halfH);
		if (!onScreen)
		{
			// Pulled back along the line from the centre until it is inside the margin.
			float scale = Mathf.Max(Mathf.Abs(pos.x) / (halfW - margin), Mathf.Abs(pos.y) / (halfH - margin));
			if (scale > 1)
			{
				pos /= scale;
			}
		}
		instructUI.transform.localPosition = new Vector3(pos.x, pos.y, 0);
		if (arrow != null)
		{
			float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
			arrow.localEulerAngles = new Vector3(0, 0, angle);
		}
	}

	/// <summary>
	/// Gives the pointer back to the pool.
	/// </summary>
	public virtual void RemoveInstructor()
	{
		if (instructUI != null)
		{
			GamePool.despawn(instructUI);
			instructUI = null;
		}
	}
}
