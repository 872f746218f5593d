/*
 * Automatic weapon that fires from its own Update. InitWeapon sizes the handGun pool from range,
 * bullet speed and CDTime and links the child GunFlashLight to the light panel. Update then spends
 * one round per elapsed cooldown while isOpenFire is set, and starts reloading once the magazine
 * is empty.
 */
using UnityEngine;

public class SubmachineGun : Weapon {

    public override void InitWeapon(WeaponData weaponData, CharacterStatus charState, int weaponGrade)
    {
        base.InitWeapon(weaponData, charState, weaponGrade);
        var fireAnim = GetComponent<PlayerAnimation>().shoot;
        animation[fireAnim.name].speed = fireAnim.length / CDTime;
        int objAmount = (int)(attribute.range / (attribute.bulletSpeed * CDTime) + 2);
        Debug.Log("id:" + weaponData.id + " range:" + attribute.range + " bulletSpeed:" + attribute.bulletSpeed + " CDTime:" + CDTime + " objAmount:" + objAmount + " cdTime:" + attribute.cdTime);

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
        handGun.InitSpawner(objAmount, attribute.bulletSpeed, (attribute.range) / attribute.bulletSpeed, gunName, bulletInfo, canKillPlayer);

        //initiate falshlight
        handGun.flashLight = transform.GetComponentInChildren<GunFlashLight>();
        // Starting full means the first frame with fire open shoots at once.
        timeCounter = CDTime;

        if (handGun.flashLight != null)
        {
            handGun.flashLight.lightPanel = gunFlashLight;
        }
        Debug.Log("GunFlashLight:" + transform.GetComponentInChildren<GunFlashLight>() + " Name:" + transform.name + " flashLight:" + handGun.flashLight);
    }
    void Update()
    {
        if (isReloading)
        {
            return;
        }
        // Counting stops once it passes CDTime, so idle time does not pile up into a burst.
        if (timeCounter <= CDTime)
        {
    
            timeCounter += Time.deltaTime;
        }

        if (!isOpenFire)
        {
            return;
        }

        if (CurrentLoaderSize <= 0)
        {
            isReloading = true;
            PlayReloadSoundFX();
            GetComponent<PlayerAnimation>().OnStartReload();
            return;
        }
        // Fires one round per full cooldown and hands the remainder to SpawnBullet: with CDTime
        // 0.05, a counter of 0.04 plus a 0.1 s frame gives 0.14, firing twice with 0.09 and then
        // 0.04 left.
        while (timeCounter > CDTime && currentLoaderSize > 0) 
        {
            timeCounter -= CDTime;

            currentLoaderSize--;
            PlayFireSoundFX();
            base.SpawnBullet(handGun, timeCounter);
            
        }
    }

    public override void ExpandSpawner(int inSize)
    {
        // inSize is not used here; the pool size is recomputed exactly as in InitWeapon.
        int objAmount = (int)(attribute.range / (attribute.bulletSpeed * CDTime) + 2);
        handGun.ExpendBulletObjAmount(objAmount);
    }


}
