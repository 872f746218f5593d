using UnityEngine;
using VelteLix;

/// <summary>
/// A missile a zombie fires at its target. It flies forward at speed, turning toward the target,
/// and blows up when it touches something that is not a zombie, when it reaches the target or
/// when its life runs out. The blast hurts the heroes in range.
/// </summary>
public class ZombieMissle : MonoBehaviour
{
	public float speed = 8f;
	/// <summary>
	/// Share of the remaining turn toward the target made per second.
	/// </summary>
	public float turnSpeed = 3f;
	public float lifeTime = 5f;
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

	void Update()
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
		if (Time.time - _startTime > lifeTime)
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

	private void Explode()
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
