/*
 * Alternates shots between two bullet spawners, `leftGun` and `rightGun`, firing one bullet from
 * the side whose turn it is each time a full cooldown has passed, then flipping the turn.
 * `InitWeapon` sizes both spawners' pools from range, bullet speed and cooldown, gives them one
 * shared prefab and `BulletInfo`, and binds their flash lights. `Update` accrues time, starts a
 * reload when the loader is empty, and grows both pools when a spawn fails. The first gun to fire
 * is reset to `startFromLeftGun` in `Start`, when shooting starts and after each reload.
 */
using UnityEngine;

public class DoubleHandGun : Weapon {
    public bool startFromLeftGun = false;
    private bool isLeftTurn = false;
	
	private void Start()
	{
		isLeftTurn = startFromLeftGun;
	}

    public override void ChangeCDTime () {
        AnimationClip clip = (AnimationClip)GetComponent<PlayerAnimation>().shoot;
        // Playback is scaled so one shoot clip lasts two cooldowns, one shot per gun; e.g. a 1 s
        // clip with CDTime 0.25 gets speed 2 and plays in 0.5 s.
        animation[clip.name].speed = clip.length / CDTime * 0.5f;
        // An argument of 0 makes `ExpandSpawner` fall back to its computed default size.
        ExpandSpawner (0);
    }
	
	public override void InitWeapon (WeaponData weaponData, CharacterStatus charState, int weaponGrade) {
		base.InitWeapon (weaponData, charState, weaponGrade);
        Debug.Log("InitWeapon speed : " + weaponData.speed);
		if( weaponData != null)
        	attribute.bulletSpeed = weaponData.speed;
        AnimationClip clip = (AnimationClip)GetComponent<PlayerAnimation>().shoot;
        animation[clip.name].speed = clip.length / CDTime * 0.5f;
		
        int bulletSize = 0;
        if (attribute.bulletSpeed > 0 && CDTime > 0)
            bulletSize = (int)(attribute.range / (attribute.bulletSpeed * CDTime * 2)) + 2;
        else
            bulletSize = 20;

        BulletInfo bulletInfo = new BulletInfo();
        bulletInfo.dmg = attribute.dmgPerBullet;
        bulletInfo.effect = 0;
        bulletInfo.shooter = this.gameObject;
		GameObject stIns1 = (GameObject)SceneTools.LoadResources("Weapons/Weapons/Bullet/InstantBullet_"+ gunName, typeof(GameObject));
		if( stIns1 == null ) 
		{
           Debug.Log("bulletPrefab is null, gunName:" + gunName);
		}
        leftGun.bulletPrefab = stIns1;
        rightGun.bulletPrefab = stIns1;
		
        // The fourth argument is bullet lifetime, the time to cover the range, e.g. 30/10 = 3 s.
        leftGun.InitSpawner(bulletSize, attribute.bulletSpeed, attribute.range / attribute.bulletSpeed, "left", bulletInfo, canKillPlayer);
        rightGun.InitSpawner(bulletSize, attribute.bulletSpeed, attribute.range / attribute.bulletSpeed, "right", bulletInfo, canKillPlayer);
		// Flash lights are taken by child order: index 1 goes to the left gun and index 0 to the
		// right, so two `GunFlashLight` children must exist.
		leftGun.flashLight = this.transform.GetComponentsInChildren<GunFlashLight>()[1];
		rightGun.flashLight = this.transform.GetComponentsInChildren<GunFlashLight>()[0];
		
		if(leftGun.flashLight != null)
			leftGun.flashLight.lightPanel = gunFlashLight;
		if( rightGun.flashLight != null)
        	rightGun.flashLight.lightPanel = gunFlashLight;
        // Starting the timer full lets the first shot fire on the first frame that fire is open.
        timeCounter = CDTime;
	}
	
    public override void OnStartShooting () {
		isLeftTurn = startFromLeftGun;
        base.OnStartShooting ();
    }
	
    public override void OnReloadComplete () {
		isLeftTurn = startFromLeftGun;
        base.OnReloadComplete();
    }
	
	private void Update()
	{
		if( isReloading )
			return;
		if( timeCounter < attribute.cdTime )
			timeCounter += Time.deltaTime;
		if( !isOpenFire )
			return;
		if( CurrentLoaderSize == 0 )
		{	
			isReloading = true;
            PlayReloadSoundFX ();
			GetComponent<PlayerAnimation>().OnStartReload();
			return;
		}
		
		bool canInstatiateBullet = true;
		if( timeCounter >= CDTime )
		{
			// Subtracting, not zeroing, keeps the leftover time so the fire rate does not drift
			// with frame length.
			timeCounter -= CDTime;
			currentLoaderSize --;
            PlayFireSoundFX();
			if( isLeftTurn )
                canInstatiateBullet = SpawnBullet(leftGun);
			else 
                canInstatiateBullet = SpawnBullet(rightGun);
			// The turn flips even when the spawn failed.
			isLeftTurn = !isLeftTurn;
		}
        // This flag stays true on frames with no shot. After a failed spawn, both pools grow to
        // the left gun's size plus three.
        if (!canInstatiateBullet) {
            int tmp = leftGun.bulletSize;
            ExpandSpawner(tmp + 3);           
        }
	}

    public override void ExpandSpawner (int inSize) {
        int bulletSize = (int)(attribute.range / (attribute.bulletSpeed * CDTime * 2)) + 2;
        if (inSize > 0)
            bulletSize = inSize;
        leftGun.ExpendBulletObjAmount(bulletSize);
        rightGun.ExpendBulletObjAmount(bulletSize); 
    }
}
