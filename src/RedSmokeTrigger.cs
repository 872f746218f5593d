using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VelteLix;

/// <summary>
/// The red smoke: for duration seconds every living zombie within range of it has speedPer added
/// to its speed share (speedPer is negative, so they slow down); leaving the smoke or the smoke
/// ending gives the speed back.
/// </summary>
public class RedSmokeTrigger : MonoBehaviour
{
	[HideInInspector]
	public float duration = 5f;
	[HideInInspector]
	public float range = 3f;
	[HideInInspector]
	public float speedPer = -0.5f;

	private Dictionary<EnemyStatus, float> _applied = new Dictionary<EnemyStatus, float>();
	private float _startTime;

	void OnEnable()
	{
		_startTime = Time.time;
		StartCoroutine(SmokeTick());
	}

	void OnDisable()
	{
		ReleaseAll();
	}

	IEnumerator SmokeTick()
	{
		// The skill sets duration, range and speedPer just after the spawn, so the first tick
		// waits one frame for them.
		yield return null;
		while (Time.time - _startTime < duration)
		{
			GameObject[] zombies = FindTag.instance.finds("Zombie", false);
			List<EnemyStatus> inside = new List<EnemyStatus>();
			foreach (GameObject zombie in zombies)
			{
				if (zombie == null || !zombie.activeInHierarchy)
				{
					continue;
				}
				EnemyStatus status = zombie.GetComponent<EnemyStatus>();
				if (status == null || !status.alive)
				{
					continue;
				}
				if (Vector3.Distance(zombie.transform.position, transform.position) <= range)
				{
					inside.Add(status);
				}
			}
			foreach (EnemyStatus status in inside)
			{
				if (!_applied.ContainsKey(status))
				{
					_applied[status] = speedPer;
					status.SpeedPer += speedPer;
				}
			}
			foreach (EnemyStatus status in new List<EnemyStatus>(_applied.Keys))
			{
				if (!inside.Contains(status))
				{
					Release(status);
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
		ReleaseAll();
		GamePool.despawn(gameObject);
	}

	private void Release(EnemyStatus status)
	{
		if (status != null)
		{
			status.SpeedPer -= _applied[status];
		}
		_applied.Remove(status);
	}

	private void ReleaseAll()
	{
		foreach (EnemyStatus status in new List<EnemyStatus>(_applied.Keys))
		{
			Release(status);
		}
	}
}
