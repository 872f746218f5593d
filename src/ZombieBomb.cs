using UnityEngine;
using VelteLix;

/// <summary>
/// A bomb a zombie throws at its target. It flies on its rigidbody and blows up on the first thing
/// it touches that is not a zombie, or when its fuse runs out; the blast hurts the heroes in range.
/// </summary>
public class ZombieBomb : MonoBehaviour
{
	public float fuseTime = 3f;
	public float expRange = 1.5f;
	public GameObject explosionPrefab;
	public LayerMask dmgLayers;

	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public GameObject applier;
	[HideInInspector]
	public float dmg;

	private float _startTime;
	private bool _exploded;

	void OnEnable()
	{
		_startTime = Time.time;
		_exploded = false;
	}

	protected virtual void Update()
	{
		if (Time.time - _startTime > fuseTime)
		{
			Explode();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Zombie" || other.gameObject == applier)
		{
			return;
		}
		Explode();
	}

	protected void Explode()
	{
		if (_exploded)
		{
			return;
		}
		_exploded = true;
		BuffDmgInfo info = new BuffDmgInfo(dmg, BuffTypes.HIT_BACK, applier, DamageType.Other);
		if (explosionPrefab != null)
		{
			GameObject go = GamePool.spawn(explosionPrefab, transform.position, Quaternion.identity, true);
			ExplosionDmg exp = go.GetComponent<ExplosionDmg>();
			if (exp == null)
			{
				exp = go.AddComponent<ExplosionDmg>();
			}
			exp.dmgObjectLayer = dmgLayers;
			exp.dmgInfo = info;
			exp.playerDmgInfo = info;
		}
		else if (target != null && Vector3.Distance(target.transform.position, transform.position) <= expRange)
		{
			DamageManager.instance.applyDamage(target, info);
		}
		GamePool.despawn(gameObject);
	}
}
