using UnityEngine;
using System.Collections;
using VelteLix;

/// <summary>
/// A short-lived pooled object (an explosion, a blood splash): it goes back to the pool lifeTime
/// seconds after each spawn.
/// </summary>
public class ObjectTemp : MonoBehaviour
{
	public float lifeTime = 2f;

	void OnEnable()
	{
		StartCoroutine(WaitForDespawn());
	}

	IEnumerator WaitForDespawn()
	{
		yield return new WaitForSeconds(lifeTime);
		GamePool.despawn(gameObject);
	}
}
