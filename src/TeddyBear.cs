using UnityEngine;
using System.Collections;
using VelteLix;

/// <summary>
/// The teddy bear decoy: tagged "Decoy", it draws the zombies' attacks (LocalEnemyController
/// prefers it over any other target) for duration seconds and then goes back to the pool.
/// </summary>
public class TeddyBear : MonoBehaviour
{
	[HideInInspector]
	public float duration = 10f;

	private float _startTime;

	void OnEnable()
	{
		gameObject.tag = "Decoy";
		_startTime = Time.time;
		StartCoroutine(WaitForEnd());
	}

	IEnumerator WaitForEnd()
	{
		// duration is set by the skill just after the spawn, so it is read on every tick.
		while (Time.time - _startTime < duration)
		{
			yield return new WaitForSeconds(0.1f);
		}
		GamePool.despawn(gameObject);
	}
}
