/*
 * A weapon that fires normal bullets and also, at most once per shootWindDelay seconds, a special
 * wind bullet taken from a separate pool of two. InitWeapon builds both pools and must run before
 * OnStartShooting, which reads the wind pool.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

public class WindGun : Weapon {
	private GameObject _windBulletPrefab;
	private List<GameObject> _windBulletList;
	public float shootWindDelay = 10.0f;
	private float _lastShootWindBulletTime = 0;
	private int _screenRenderLayer;

	public override void InitWeapon(WeaponData weaponData, CharacterStatus charState, int weaponGrade)
	{
		base.InitWeapon(weaponData, charState, weaponGrade);		
		AnimationClip clip = this.GetComponent<PlayerAnimation>().shoot;
		// Scales the shoot clip to one cooldown, e.g. a 0.5 s clip with CDTime 0.25 plays at speed
		// 2.
		animation[clip.name].speed = (clip.length / CDTime);
		
		shotGun.angleRange = weaponData.angle;
		shotGun.bulletNumPerRound = weaponData.roundSize;
		// Enough bullets for those in flight plus two spare rounds. With range 20, speed 40 and
		// CDTime 0.25, that is 2 + 2 = 4 rounds, and with bulletNumPerRound 3 it is 12 bullets.
		int minBulletNumber = ((int)(attribute.range / (attribute.bulletSpeed * CDTime)) + 2) * shotGun.bulletNumPerRound;

		_screenRenderLayer = LayerMask.NameToLayer("ScreenRender");

		Debug.Log ("WindGun attribute.range:" + attribute.range + " gunName:" + gunName);
		BulletInfo info = new BulletInfo();
		info.dmg = attribute.dmgPerBullet;
		info.effect = 0;
		info.shooter = this.gameObject;
		_windBulletPrefab = (GameObject)SceneTools.LoadResources("Weapons/Weapons/Bullet/InstantBullet_"+gunName+"_1", typeof(GameObject));
		_windBulletList = shotGun.InitSpawner(2, attribute.bulletSpeed, attribute.range / attribute.bulletSpeed, gunName, info, 
		                                           canKillPlayer, _windBulletPrefab, true);

		GameObject bulletPrefab = (GameObject)SceneTools.LoadResources("Weapons/Weapons/Bullet/InstantBullet_"+gunName, typeof(GameObject));
		shotGun.bulletPrefab = bulletPrefab;
		shotGun.InitSpawner(minBulletNumber, attribute.bulletSpeed, attribute.range / attribute.bulletSpeed, gunName, info, 
		                                           canKillPlayer, null, false);


		shotGun.flashLight = transform.GetComponentInChildren<GunFlashLight>();
		if (shotGun.flashLight != null)
			shotGun.flashLight.lightPanel = gunFlashLight;
		
		timeCounter = CDTime;
	}
	
	public override void OnStartShooting() 
	{
		currentLoaderSize--;
		PlayFireSoundFX();
		// Wind bullets are never fired on the ScreenRender layer. The timer resets even when both
		// pooled wind bullets are still active, and in that case this shot spawns nothing.
		if(Time.time - _lastShootWindBulletTime > shootWindDelay && this.gameObject.layer != _screenRenderLayer) {
			_lastShootWindBulletTime = Time.time;
			GameObject go = null;
			for (int i = 0; i < _windBulletList.Count;i++) {
				go = _windBulletList[i];
				if(go == null) continue;
				if(!go.activeSelf) {
					SpawnBullet(shotGun, 0, go);
					break;
				}
			}
		} else {
			SpawnBullet(shotGun, 0, null);
		}
		if (CurrentLoaderSize == 0) {
			isReloading = true;
			PlayReloadSoundFX();
			this.GetComponent<PlayerAnimation>().OnStartReload();
		}
	}
		
	public override void ExpandSpawner(int inSize) {
		Debug.Log("ExpandSpawner");
		// Adds about half a cooldown's worth of in-flight bullets plus two, e.g. 20 / (40 * 0.25 *
		// 2) + 2 = 3.
		int minBulletNumber = (int)(attribute.range / (attribute.bulletSpeed * CDTime * 2)) + 2;
		shotGun.ExpendBulletObjAmount(minBulletNumber);
	} 
}
