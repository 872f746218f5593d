using UnityEngine;
using VelteLix;

/// <summary>
/// An automatic turret: ActiveUpdate picks the nearest living zombie in range, turns
/// rotateTransform toward it and fires a bullet every cdTime seconds once it faces it. Bullets come
/// out of the "QiangKou" child and count as the atkApplier's.
/// </summary>
public class AutoTurretAI : MonoBehaviour
{
	public GameObject bulletPrefab;
	public float cdTime = 0.2f;
	public float dmgPerBullet = 10f;
	public float range = 8f;
	public float bulletSpeed = 20f;
	/// <summary>
	/// How fast the turret turns toward its target: the share of the remaining turn made per
	/// second.
	/// </summary>
	public float rotateSpeed = 10f;
	/// <summary>
	/// Fires only when the target is within this many degrees of the turret's forward.
	/// </summary>
	public float fireAngle = 10f;

	[HideInInspector]
	public GameObject atkApplier;
	[HideInInspector]
	public Transform rotateTransform;

	protected Transform target;
	protected BulletSpawner bulletSpawner;

	private float _lastFireTime;
	private GameObject _spawnerApplier;

	protected virtual float DmgPerBullet
	{
		get { return dmgPerBullet; }
	}

	/// <summary>
	/// Fills the turret's bullet pool; run again when the applier changes.
	/// </summary>
	protected void InitBulletSpawner()
	{
		if (rotateTransform == null)
		{
			rotateTransform = transform;
		}
		GameObject qiangKou = GameObjectUtil.findChild(gameObject, "QiangKou");
		if (qiangKou == null)
		{
			qiangKou = gameObject;
		}
		if (qiangKou.GetComponent<QiangKouAnchor>() == null)
		{
			qiangKou.AddComponent<QiangKouAnchor>();
		}
		GameObject applier = atkApplier != null ? atkApplier : gameObject;
		if (bulletSpawner != null)
		{
			bulletSpawner.Destroy();
		}
		bulletSpawner = new BulletSpawner();
		bulletSpawner.bulletPrefab = bulletPrefab;
		bulletSpawner.qiangKou1 = qiangKou;
		bulletSpawner.playerGo = applier;

		BulletInfo bulletInfo = new BulletInfo();
		bulletInfo.dmg = DmgPerBullet;
		bulletInfo.effect = 0;
		bulletInfo.shooter = applier;
		int size = (int)(range / (bulletSpeed * cdTime)) + 2;
		bulletSpawner.InitSpawner(size, bulletSpeed, range / bulletSpeed, name, bulletInfo, false);
		_spawnerApplier = atkApplier;
	}

	/// <summary>
	/// One step of the turret: keep or find a target, turn, fire.
	/// </summary>
	public void ActiveUpdate()
	{
		if (bulletSpawner == null || _spawnerApplier != atkApplier)
		{
			InitBulletSpawner();
		}
		if (!IsValidTarget(target))
		{
			target = FindTarget();
			if (target == null)
			{
				return;
			}
			OnDetermineTarget();
		}

		Vector3 dir = target.position - rotateTransform.position;
		dir.y = 0;
		if (dir == Vector3.zero)
		{
			return;
		}
		Quaternion look = Quaternion.LookRotation(dir);
		rotateTransform.rotation = Quaternion.Lerp(rotateTransform.rotation, look, Mathf.Clamp01(rotateSpeed * Time.deltaTime));
		Vector3 forward = rotateTransform.forward;
		forward.y = 0;
		if (Vector3.Angle(forward, dir) > fireAngle)
		{
			return;
		}
		if (Time.time - _lastFireTime >= cdTime)
		{
			_lastFireTime = Time.time;
			if (bulletSpawner.Spawn(DmgPerBullet))
			{
				OnOpenFire();
			}
		}
	}

	protected virtual void OnDetermineTarget()
	{
		_lastFireTime = Time.time - cdTime;
	}

	protected virtual void OnOpenFire()
	{
		Debug.Log(name + " fires at " + target.name);
	}

	private bool IsValidTarget(Transform t)
	{
		if (t == null || !t.gameObject.activeInHierarchy)
		{
			return false;
		}
		EnemyStatus status = t.GetComponent<EnemyStatus>();
		if (status == null || !status.alive)
		{
			return false;
		}
		return Vector3.Distance(t.position, transform.position) <= range;
	}

	private Transform FindTarget()
	{
		GameObject[] zombies = FindTag.instance.finds("Zombie", false);
		Transform best = null;
		float bestDis = range;
		foreach (GameObject zombie in zombies)
		{
			if (zombie == null || !IsValidTarget(zombie.transform))
			{
				continue;
			}
			float dis = Vector3.Distance(zombie.transform.position, transform.position);
			if (dis <= bestDis)
			{
				bestDis = dis;
				best = zombie.transform;
			}
		}
		return best;
	}
}
