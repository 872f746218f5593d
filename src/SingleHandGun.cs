/*
 * Single-shot pistol weapon: InitWeapon sets the shoot clip speed, sizes the handGun spawner's
 * pool and links the child GunFlashLight to the light panel. Each OnStartShooting starts a
 * coroutine that, after a delay, spends one round and fires. That coroutine grows the pool when
 * SpawnBullet returns false and starts a reload once the magazine is empty.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SingleHandGun : Weapon{
    

    public override void InitWeapon(WeaponData weaponData, CharacterStatus charState, int weaponGrade)
    {
        base.InitWeapon(weaponData, charState, weaponGrade);

        var fireAnim = GetComponent<PlayerAnimation>().shoot;
        animation[fireAnim.name].speed = fireAnim.length/CDTime;
		
		// Rounds in flight at once, plus 2: range 20, speed 40 and CDTime 0.25 give 20/10 + 2 = 4
		// bullets.
		int objAmount = (int)(attribute.range / (attribute.bulletSpeed*CDTime) + 2);

        BulletInfo bulletInfo = new BulletInfo();
			
		bulletInfo.dmg = DmgPerBullet;
		bulletInfo.effect = 0;
		bulletInfo.shooter = this.gameObject;
		
		GameObject bulletPrefab = (GameObject)SceneTools.LoadResources("Weapons/Weapons/Bullet/InstantBullet_" + gunName, typeof(GameObject));

        if (bulletPrefab == null)
        {
            Debug.Log("bulletPrefab is null, gunName:" + gunName);
        }
		handGun.bulletPrefab = bulletPrefab;
		handGun.InitSpawner(objAmount, attribute.bulletSpeed, (attribute.range)/attribute.bulletSpeed, gunName, bulletInfo,canKillPlayer);
		
		//initiate falshlight
        handGun.flashLight = transform.GetComponentInChildren<GunFlashLight>();

		if(handGun.flashLight != null)
		{
            handGun.flashLight.lightPanel = gunFlashLight;
		}
        timeCounter = CDTime;
    }
    public override void OnStartShooting()
    {
        StartCoroutine(waitForDestory());
    }

    IEnumerator waitForDestory()
    {
        // Each shot lands 0.3 s after OnStartShooting, and the ammo is spent only then.
        yield return new WaitForSeconds(0.3f);

        currentLoaderSize--;
        PlayFireSoundFX();
        if (!base.SpawnBullet(handGun))
        {
            // On a failed spawn, the current bulletSize plus 3 is passed to ExpandSpawner.
            int nowCount = handGun.bulletSize;
            //暫時發射硬塞寫法
            ExpandSpawner(nowCount + 3);
        }

        if (CurrentLoaderSize == 0)
        {
            isReloading = true;
            PlayReloadSoundFX();
            GetComponent<PlayerAnimation>().OnStartReload();
        }
    }

    public override void ExpandSpawner(int inSize)
    {
       
        int objAmount = (int)(attribute.range / (attribute.bulletSpeed*CDTime) + 2);
        // A positive inSize replaces the range-based amount; zero or less keeps it.
        if (inSize > 0)
        {
            objAmount = inSize;
        }
        handGun.ExpendBulletObjAmount(objAmount);
    }
}
