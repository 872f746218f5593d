using UnityEngine;

/// <summary>
/// A missile a zombie fires at its target. It flies forward at speed, turning toward the target,
/// and blows up as the bomb does (on touch or when its fuse, here its life, runs out) or when it
/// reaches the target.
/// </summary>
public class ZombieMissle : ZombieBomb
{
	public float speed = 8f;
	/// <summary>
	/// Share of the remaining turn toward the target made per second.
	/// </summary>
	public float turnSpeed = 3f;

	public ZombieMissle()
	{
		fuseTime = 5f;
	}

	protected override void Update()
	{
		if (target != null && target.activeInHierarchy)
		{
			Vector3 toTarget = target.transform.position + Vector3.up * 0.6f - transform.position;
			if (toTarget.magnitude < 0.3f)
			{
				Explode();
				return;
			}
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(toTarget), Mathf.Clamp01(turnSpeed * Time.deltaTime));
		}
		transform.position += transform.forward * speed * Time.deltaTime;
		base.Update();
	}
}
