/*
 * Keeps a pool of idle bullet objects for one gun barrel and fires them by reactivating the first
 * idle one. InitSpawner fills the pool from GamePool and gives each bullet its speed, lifetime and
 * damage info. Spawn aims the first inactive bullet, places it at the muzzle and turns it on.
 * ExpendBulletObjAmount grows the pool by copying the first bullet's settings, and Destroy hands
 * every bullet back to GamePool. The muzzle and ZiDanKe lookups read
 * weapon.gunTransforms[gunTransformIndex], so weapon and the index must be set before InitSpawner.
 * InitSpawner must run before Spawn, bulletSize or ExpendBulletObjAmount, because they read
 * bulletInstanceList.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

[System.Serializable]
public class BulletSpawner
{
    /// <summary>
    /// Set by InitSpawner and used as the prefix of every pooled bullet's name.
    /// </summary>
    [HideInInspector]
    public string gunName;
    public GameObject bulletPrefab; // 子弹体
    public GunFlashLight flashLight;
    public Weapon weapon;
    /// <summary>
    /// Time.time of the latest base Spawn call, recorded even when no idle bullet was found.
    /// </summary>
    public float lastSpawnerBulletTime;
    public GameObject playerGo;
    // bulletInstanceList第二索引号
    // 0  gun1 or shotgun
    // 1  gun2
    public int gunTransformIndex;
    /// <summary>
    /// Fallback aim used only when no open IK target exists; only its horizontal forward component
    /// is used.
    /// </summary>
    public Transform bulletForward;
    protected GameObject _qiangKou1, _qiangKou2; // 菅口
    /// <summary>
    /// Filled lazily by getQiangKouAnchor, one per muzzle slot.
    /// </summary>
    protected QiangKouAnchor _qiangKou1Anchor, _qiangKou2Anchor;
    protected ZiDanKeEffect _ziDanKe1Effect, _ziDanKe2Effect;
    private int _checkQiangKou = 0;


    /// <summary>
    /// Null until InitSpawner runs; an inactive entry is free to fire and an active one is in
    /// flight.
    /// </summary>
    private List<GameObject> _bulletInstanceList;
    public List<GameObject> bulletInstanceList
    {
        get
        {
            return _bulletInstanceList;
        }
        set
        {
            _bulletInstanceList = value;
        }
    }
    public GameObject qiangKou1
    {
        get { return _qiangKou1; }
        set { _qiangKou1 = value; }
    }
    public GameObject qiangKou2
    {
        get { return _qiangKou2; }
        set { _qiangKou2 = value; }
    }

    /// <summary>
    /// Returns the cached muzzle for the current index, or else searches
    /// weapon.gunTransforms[gunTransformIndex] for a child named "QiangKou". Index 0 caches it in
    /// the first slot and any other index in the second. Returns null when weapon is missing or the
    /// index is past the end of gunTransforms, for example index 1 with a single barrel.
    /// </summary>
    public GameObject getQiangKou()
    {
        if (_qiangKou1 != null && gunTransformIndex == 0)
        {
            return _qiangKou1;
        }
        if (_qiangKou2 != null && gunTransformIndex == 1)
        {
            return _qiangKou2;
        }
        if (weapon == null) 
        {
            return null;
        }
        if (weapon.gunTransforms.Length <= gunTransformIndex)
        {
            return null;
        }
        GameObject emptyGo = GameObjectUtil.findChild(weapon.gunTransforms[gunTransformIndex].gameObject, "QiangKou");
        if (gunTransformIndex == 0)
        {
            _qiangKou1 = emptyGo;
        }
        else
        {
            _qiangKou2 = emptyGo;
        }

        // Makes sure the muzzle carries a QiangKouAnchor, so the GetComponent in getQiangKouAnchor
        // finds one.
        QiangKouAnchor qiangKouAnchor = emptyGo.GetComponent<QiangKouAnchor>();
        if (qiangKouAnchor == null)
        {
            qiangKouAnchor = emptyGo.AddComponent<QiangKouAnchor>();
        }
        return emptyGo;
    }

    /// <summary>
    /// Works like getQiangKou but never adds the component. When the ZiDanKe child or its
    /// ZiDanKeEffect is missing, nothing is cached and the search runs again on every shot.
    /// </summary>
    public ZiDanKeEffect getZiDanKe()
    {
        if (_ziDanKe1Effect != null && gunTransformIndex == 0)
        {
            return _ziDanKe1Effect;
        }
        if (_ziDanKe2Effect != null && gunTransformIndex == 1)
        {
            return _ziDanKe2Effect;
        }
        if (weapon == null)
        {
            return null;
        }
        if (weapon.gunTransforms.Length <= gunTransformIndex)
        {
            return null;
        }
        GameObject emptyGo = GameObjectUtil.findChild(weapon.gunTransforms[gunTransformIndex].gameObject, "ZiDanKe");
        if (emptyGo == null)
        {
            return null;
        }
        ZiDanKeEffect ret = null;
        if (gunTransformIndex == 0)
        {
            _ziDanKe1Effect = emptyGo.GetComponent<ZiDanKeEffect>();
            ret = _ziDanKe1Effect;
        }
        else
        {
            _ziDanKe2Effect = emptyGo.GetComponent<ZiDanKeEffect>();
            ret = _ziDanKe2Effect;
        }
        
        return ret;
    }

    /// <summary>
    /// Matches the current muzzle against the two cached slots by reference and caches that slot's
    /// anchor on first use. Returns null when there is no muzzle.
    /// </summary>
    public QiangKouAnchor getQiangKouAnchor()
    {
        GameObject qiangKou = getQiangKou();
        if (qiangKou == null)
        {
            return null;
        }
        if (_qiangKou1 == qiangKou)
        {
            if (_qiangKou1Anchor == null)
            {
                _qiangKou1Anchor = qiangKou.GetComponent<QiangKouAnchor>();
            }
            return _qiangKou1Anchor;
        }
        else if (_qiangKou2 == qiangKou)
        {
            if (_qiangKou2Anchor == null)
            {
                _qiangKou2Anchor = qiangKou.GetComponent<QiangKouAnchor>();
            }
            return _qiangKou2Anchor;
        }
        return null;
    }

	// Initialize  bullet pool and set bullet speed and lifetime 
	public virtual List<GameObject> InitSpawner(int size, float bulletSpeed, float bulletLifeTime,
        string gunName, BulletInfo bulletInfo, bool canKillPlayer, GameObject preBulletPrefab = null, bool destoryOldBullet = true)
    {
        // Must run before any Spawn; returns the new pool, or null when no bulletPrefab is set.
        Debug.Log("初始化子弹对象池:" + gunName + "");
        this.gunName = gunName;
		if(bulletPrefab == null){
			Debug.LogWarning("No Bullet Prefab Attached, gunName:" + gunName);
			return null;
		}
		
		// Old bullets go back to GamePool only when destoryOldBullet is true. Otherwise the
		// previous list is just replaced further down.
		if(bulletInstanceList != null && destoryOldBullet) {
            Debug.Log("子弹池 不是Null");
            foreach (GameObject go in bulletInstanceList)
            {
                GamePool.despawn(go);
            }
            bulletInstanceList.Clear();
            Debug.Log("子弹池初始化");
        }
	
		Debug.Log ("bulletLifeTime:"+ bulletLifeTime+ "  size:"+ size + " gunName:" + gunName);

		GameObject bulletInstance; // 单个子弹
        // Fetched once; every new bullet starts at this muzzle's position and rotation.
        GameObject qiangKou = getQiangKou();
        bulletInstanceList = new List<GameObject>();

		for(int i=0 ; i < size ; i++)
		{
            // When preBulletPrefab is given, every instance in this pool comes from it instead of
            // bulletPrefab.
            if(preBulletPrefab != null)
            {
                bulletInstance = GamePool.spawn(preBulletPrefab, true);
            }
            else
            {
                bulletInstance = GamePool.spawn(bulletPrefab, true);
            }
			bulletInstance.transform.position = qiangKou.transform.position;
			bulletInstance.transform.rotation = qiangKou.transform.rotation;
			bulletInstance.name = gunName + "-bullet-" + i; 
			Bullet bulletScript = bulletInstance.GetComponent<Bullet>();
            // Objects without a Bullet are not added, so the pool can end up smaller than size;
            // for example, size 10 with 2 such objects gives 8 entries.
            if (bulletScript == null)
            {
                Debug.Log("bulletScript is null, bulletInstance.name:" + bulletInstance.name);
                continue;
            }

			bulletScript.speed = bulletSpeed;
			bulletScript.lifeTime = bulletLifeTime;
            bulletScript.canKillPlayer = canKillPlayer;
			// Only effect, dmg and shooter are copied into each bullet's bulletInfo; weaponData is
			// filled in later by Spawn.
			bulletScript.bulletInfo.effect = bulletInfo.effect;
            bulletScript.bulletInfo.dmg = bulletInfo.dmg;
            bulletScript.bulletInfo.shooter = bulletInfo.shooter;
            // 为子弹分配枪口位置，测试枪口 - HIT 射线
            if (weapon != null && weapon.gunTransforms != null)
            {
                bulletScript.gunTransforms = weapon.gunTransforms;
            }
            if (playerGo != null)
            {
                bulletScript.playerGo = playerGo;
            }
            
            // Inactive is the free marker that Spawn looks for.
            bulletInstance.SetActive(false);
            bulletInstanceList.Add(bulletInstance.gameObject);
        }
		
		return bulletInstanceList;
	}

    /// <summary>
    /// Fires at most one bullet per call. Returns true when an idle bullet was found and false when
    /// every pooled bullet is active. The pool is not grown here.
    /// </summary>
    public virtual bool Spawn(float dmg, float randomAngle = 0, float warmUpTime = 0, WeaponData iWeaponData = null, GameObject preBulletGo = null)
	{
        GameObject singleBulletGo;
		bool b = false;
        lastSpawnerBulletTime = Time.time;
        GameObject qiangKou = getQiangKou();
        // 播放枪口特效
        ZiDanKeEffect ziDanKe = getZiDanKe();
        if (ziDanKe != null)
        {
            ziDanKe.play();
        }

        if (flashLight == null && weapon != null)
        {
            // 手炮 和 散射 由于资源绑定时枪灯光为null，只有在开火调用时才能进行补绑定
            weapon.refreshGunFlashLight();
        }

        // 这里转枪口的 forward 方向
        IKTarget ikTarget;
        string modelName = string.Empty;
        // 指定枪口位置

        if (iWeaponData != null)
        {
            modelName = StringUtil.chgSpace(iWeaponData.modelName);
            modelName = StringUtil.chgSpace(modelName.Split('_')[0]);   // 去除皮肤后缀
            modelName = modelName.ToLower();
        }

        // The anchor's position, when there is one, replaces the raw muzzle position.
        Vector3 spawnPos = qiangKou.transform.position;
        QiangKouAnchor anchor = getQiangKouAnchor();
        if (anchor != null)
        {
            spawnPos = anchor.position;
        }



        Vector3 bulletForwad;
        ikTarget = null;
        if (weapon != null && weapon.movementMoter != null)
        {
            ikTarget = weapon.movementMoter.ikTarget;
        }

        // Aim priority: an open IK target gives the unnormalized vector from the spawn point to
        // AimIKTarget, vertical part included. Next comes bulletForward flattened to the XZ plane,
        // and last the muzzle's forward.
        if (ikTarget != null && ikTarget.close == false)
        {
            bulletForwad = ikTarget.AimIKTarget.transform.position - spawnPos;  // 前方准星
        }
        else if (bulletForward != null)
        {
            GameObject bulletForwardGo = bulletForward.gameObject;
            bulletForwad = new Vector3(bulletForwardGo.transform.forward.x, 0f, bulletForwardGo.transform.forward.z);
        }
        else
        {
            // 朝向角色方向
            bulletForwad = qiangKou.transform.forward;
        }
		for(int i = 0; i < bulletInstanceList.Count; i++)
		{
            singleBulletGo = bulletInstanceList[i];
			// Takes the first inactive entry in list order.
			if(singleBulletGo.activeSelf == false)
			{
				Bullet bulletScript = singleBulletGo.GetComponent<Bullet>();
				b = true;
                // With preBulletGo set, that object is fired instead, and its own Bullet gets
                // the updated settings.
                if (preBulletGo != null)
                {
                    singleBulletGo = preBulletGo;
                    bulletScript = singleBulletGo.GetComponent<Bullet>();
                }

                // Assigning transform.forward rotates the bullet to look along the vector, so the
                // vector's length does not matter.
                singleBulletGo.transform.forward = bulletForwad; // 判定方向更新

                // 偏差角度
                if (randomAngle > 0)
                {
                    // Adds a yaw spread around world up, drawn uniformly; randomAngle 5 gives
                    // anywhere from -5 to +5 degrees.
                    singleBulletGo.transform.rotation *= Quaternion.AngleAxis(Random.Range(-randomAngle, randomAngle), Vector3.up);
                }

                // 复用的子弹信息要更新，同理genBullet中的initBullet中的设置
                bulletScript.bulletInfo.weaponData = iWeaponData;
                if (weapon != null && weapon.gunTransforms != null)
                {
                    bulletScript.gunTransforms = weapon.gunTransforms;
                }
                if (playerGo != null)
                {
                    bulletScript.playerGo = playerGo;
                }
                // 初始化的时候补偿和 i 相关，warmUpTime应该是同一帧调用delaySpawnBullet
                singleBulletGo.transform.position = spawnPos + singleBulletGo.transform.forward * bulletScript.speed * warmUpTime;

                // A dmg of 0 or less keeps whatever damage the bullet already had.
                if (dmg > 0)
                {
                    bulletScript.bulletInfo.dmg = dmg;
                }

                bulletScript.enabled = true;
                // The bullet now counts as busy, and Spawn skips it until something deactivates
                // it.
                singleBulletGo.SetActive(true);
                if (flashLight != null)
				{
					flashLight.Flash();	
				}

                if (preBulletGo != null)
                {
                    return b;
                }
				return b;
			}

		}
		return b;
	}

    /// <summary>
    /// Reads bulletInstanceList, so it needs InitSpawner to have run.
    /// </summary>
    public int bulletSize
    {
        get
        {
            return bulletInstanceList.Count;
        }
    }


    /// <summary>
    /// Only grows the pool: when newSize is at or below the current count, nothing happens. New
    /// bullets always come from bulletPrefab and copy speed, lifetime, canKillPlayer and bulletInfo
    /// fields from the first entry. Returns early when that entry is null.
    /// </summary>
    public void ExpendBulletObjAmount(int newSize)
    {
        GameObject bulletInstance;
        GameObject qiangKou = getQiangKou();
        if (newSize > bulletInstanceList.Count)
        {
            int deltaInt = newSize - bulletInstanceList.Count;
            if (bulletInstanceList[0] == null)
            {
                return;
            }
            Bullet oldBulletInstanceScript = bulletInstanceList[0].GetComponent<Bullet>();

            for (int i = 0; i < deltaInt; i++)
            {
                // 默认bulletInstance添加到对象管理池
                bulletInstance = GamePool.spawn(bulletPrefab, true);
                bulletInstance.transform.position = qiangKou.transform.position;
                bulletInstance.transform.rotation = qiangKou.transform.rotation;
                bulletInstance.name = gunName + "-bullet-" + (bulletInstanceList.Count + i);
                Bullet bulletScript = bulletInstance.GetComponent<Bullet>();
                bulletScript.speed = oldBulletInstanceScript.speed;
                bulletScript.lifeTime = oldBulletInstanceScript.lifeTime;
                bulletScript.canKillPlayer = oldBulletInstanceScript.canKillPlayer;
                bulletScript.bulletInfo.effect = oldBulletInstanceScript.bulletInfo.effect;
                bulletScript.bulletInfo.dmg = oldBulletInstanceScript.bulletInfo.dmg;
                bulletScript.bulletInfo.shooter = oldBulletInstanceScript.bulletInfo.shooter;
                // 为子弹分配枪口位置，测试枪口 - HIT 射线
                if (weapon != null && weapon.gunTransforms != null)
                {
                    bulletScript.gunTransforms = weapon.gunTransforms;
                }
                if (playerGo != null)
                {
                    bulletScript.playerGo = playerGo;
                }
                bulletInstance.SetActive(false);
                bulletInstanceList.Add(bulletInstance);
            }
        }
    }

    /// <summary>
    /// Returns every pooled bullet to GamePool and empties the list; the list object stays, so
    /// bulletSize reads 0 afterwards.
    /// </summary>
    public void Destroy()
    {
        if (bulletInstanceList != null)
        {
            foreach (var item in bulletInstanceList)
            {
                GamePool.despawn(item);
            }
            bulletInstanceList.Clear();
        }
    }
}
