/*
 * Shotgun weapon: InitWeapon sizes the shotGun spawner's pool in pellets and links the child
 * GunFlashLight to the light panel. Each OnStartShooting spends one round, spawns from shotGun and
 * starts a reload once the magazine is empty.
 */
using UnityEngine;
public class ShotGun : Weapon {

	public override void InitWeapon(WeaponData weaponData, CharacterStatus charState, int weaponGrade)
	{
		base.InitWeapon(weaponData, charState, weaponGrade);

		var fireAnim = GetComponent<PlayerAnimation>().shoot;
		// Clip speed is length over CDTime, so one clip fills one cooldown: a 1 s clip with CDTime
		// 0.5 gives speed 2.
		animation[fireAnim.name].speed = fireAnim.length/CDTime;
		
		shotGun.angleRange = weaponData.angle;
		shotGun.bulletNumPerRound = weaponData.roundSize;
		// Rounds in flight at once, plus 2, times pellets per round: range 10, speed 50 and CDTime
		// 0.5 give 10/25 + 2 = 2.4, cut to 2, times 8 pellets = 16.
		int objAmount = (int)((attribute.range) / (attribute.bulletSpeed * CDTime) + 2)  * shotGun.bulletNumPerRound;	
        Debug.Log("ShotGun attribute.range:" + attribute.range);
		BulletInfo bulletInfo = new BulletInfo();
		bulletInfo.dmg = attribute.dmgPerBullet;
		bulletInfo.effect = 0;
		bulletInfo.shooter = this.gameObject;
		
		GameObject bulletPrefab = (GameObject)SceneTools.LoadResources("Weapons/Weapons/Bullet/InstantBullet_" + gunName, typeof(GameObject));
		
		shotGun.bulletPrefab = bulletPrefab;
		shotGun.InitSpawner(objAmount, attribute.bulletSpeed, (attribute.range) / attribute.bulletSpeed, "shotGun", bulletInfo, canKillPlayer);

		//initiate falshlight
		shotGun.flashLight = transform.GetComponentInChildren<GunFlashLight>();
		if(shotGun.flashLight != null)
		{
			shotGun.flashLight.lightPanel = gunFlashLight;
		}
        timeCounter = CDTime;
	}
	public override void OnStartShooting()
	{
		currentLoaderSize--;
		PlayFireSoundFX();
		base.SpawnBullet(shotGun);
		if(CurrentLoaderSize == 0)
		{
            isReloading = true;
            PlayReloadSoundFX();
            GetComponent<PlayerAnimation>().OnStartReload();
		}
	}

    public override void ExpandSpawner(int inSize)
    {
        int objAmount = (int)((attribute.range) / (attribute.bulletSpeed * CDTime) + 2) * shotGun.bulletNumPerRound;
        shotGun.ExpendBulletObjAmount(objAmount);
    }

}
