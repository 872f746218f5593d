/*
 * MonoBehaviour that holds up to four bullet spawners and the firing stats they share. InitWeapon
 * points each non-null spawner at this weapon, its barrel index and the player object. It then
 * fills attribute from WeaponData at the given grade plus the character's stats, refills the
 * loader and refreshes the aim target. SpawnBullet rolls a critical hit and passes the resulting
 * damage to a spawner's Spawn. The derived stats apply buffAttribute percentages on top of
 * attribute. StartFire, StopFire and ExpandSpawner are empty hooks for subclasses, and OnDestroy
 * returns each spawner's bullets to GamePool.
 */
using UnityEngine;
using VelteLix;

[RequireComponent (typeof(Animation))]
public class Weapon : MonoBehaviour
{
    public BulletSpawner handGun;
    public MultiBulletSpwaner shotGun;
    public BulletSpawner leftGun;
    public BulletSpawner rightGun;
    public string gunName;
    public Transform gunFlashLight;
    public bool canKillPlayer; // 是否可以杀死玩家 用于NPC武器
    public Transform[] gunTransforms;
    public WeaponAttribute attribute;
    public SoundFXController soundFX;
    protected bool isOpenFire;
    protected bool isReloading;
    protected int currentLoaderSize;
    protected float timeCounter;
    private WeaponData weaponData;
    [HideInInspector]
    public WeaponBuffAttribute buffAttribute = new WeaponBuffAttribute();
    

    private AudioSource mAds;
    /// <summary>
    /// Minimum gap in seconds between shot sounds, enforced through _lastPlaySoundTime, which both
    /// fire-sound methods share.
    /// </summary>
    private float _playShotSoundDelay = 0.05f;
    private float _lastPlaySoundTime;
    private PlayerMovementMoter _movementMoter;
    /// <summary>
    /// Looked up lazily; the GetComponent call repeats on every access while no PlayerMovementMoter
    /// is found.
    /// </summary>
    public PlayerMovementMoter movementMoter
    {
        get
        {
            if (_movementMoter == null)
            {
                _movementMoter = gameObject.GetComponent<PlayerMovementMoter>();
            }
            return _movementMoter;
        }
    }
                                      

    void Awake()
    {
    }

    /// <summary>
    /// Scales the shoot animation so one clip plays in exactly one CDTime; a 0.5 s clip with CDTime
    /// 0.25 plays at speed 2.
    /// </summary>
    public virtual void ChangeCDTime()
    {
        AnimationClip animClip = ((PlayerAnimation)GetComponent("PlayerAnimation")).shoot;
        animation[animClip.name].speed = animClip.length / CDTime;

        ExpandSpawner(0);
    }

    public void hideGun()
    {
        if (gunTransforms == null)
            return;
        foreach (Transform item in gunTransforms)
        {
            if (item == null)
            {
                continue;
            }
            GameObjectUtil.hide(item.gameObject);
        }

    }

    public void showGun()
    {
        if (gunTransforms == null)
            return;
        foreach (Transform item in gunTransforms)
        {
            if (item == null)
            {
                continue;
            }
            GameObjectUtil.show(item.gameObject);
        }
    }

    /// <summary>
    /// Uses the first non-null spawner in the order hand, shot, left, right.
    /// </summary>
    public GameObject qiangKou
    {
        get
        {
            if (handGun != null)
            {
                return handGun.getQiangKou();
            }
            if (shotGun != null)
            {
                return shotGun.getQiangKou();
            }
            if (leftGun != null)
            {
                return leftGun.getQiangKou();
            }
            if (rightGun != null)
            {
                return rightGun.getQiangKou();
            }
            return null;
        }
    }

    // Initializing weapon attributes
    public virtual void InitWeapon(WeaponData iWeaponData, CharacterStatus charState, int weaponGrade)
	{
        // handGun, shotGun and leftGun all use barrel 0 and rightGun uses barrel 1. Each branch
        // overwrites the IK target's muzzle, so the last non-null spawner in this order wins.
        if (handGun != null)
        {
            handGun.weapon = this;
            handGun.gunTransformIndex = 0;
            handGun.playerGo = gameObject;
            if (movementMoter != null && movementMoter.ikTarget != null)
            {
                movementMoter.ikTarget.qiangKou = handGun.getQiangKou();
            }
        }

        if (shotGun != null)
        {
            shotGun.weapon = this;
            shotGun.gunTransformIndex = 0;
            shotGun.playerGo = gameObject;
            if (movementMoter != null && movementMoter.ikTarget != null)
            {
                movementMoter.ikTarget.qiangKou = shotGun.getQiangKou();
            }
        }

        if (leftGun != null)
        {
            leftGun.weapon = this;
            leftGun.gunTransformIndex = 0;  // 左枪使用GunTransform1
            leftGun.playerGo = gameObject;
            if (movementMoter != null && movementMoter.ikTarget != null)
            {
                movementMoter.ikTarget.qiangKou = leftGun.getQiangKou();
            }
        }

        if (rightGun != null)
        {
            rightGun.weapon = this;
            rightGun.gunTransformIndex = 1;
            rightGun.playerGo = gameObject;
            if (movementMoter != null && movementMoter.ikTarget != null)
            {
                movementMoter.ikTarget.qiangKou = rightGun.getQiangKou();
            }
        }
        Debug.Log("weaponGrade:" + weaponGrade + " weaponData:" + iWeaponData + " player:" + gameObject.name + " atkRate:" + iWeaponData.atkRate);
		weaponData = iWeaponData;
		// atkRate serves both as the cooldown and as the attack multiplier; dmg 10, Atk 50 and
		// atkRate 0.2 give dmgPerBullet 10 + 50 * 0.2 = 20.
		attribute.cdTime = weaponData.atkRate[weaponGrade];
		attribute.dmgPerBullet = weaponData.dmg[weaponGrade] + charState.Atk * weaponData.atkRate[weaponGrade];
        
	    attribute.loaderSize = weaponData.loaderSize[weaponGrade];
        attribute.critProb = charState.CritProb;
        attribute.critRate = charState.CritRate;
        attribute.bulletSpeed = weaponData.speed;
		// The clip of the first AudioSource on barrel 0 is the one every sound method below plays.
		mAds = gunTransforms[0].GetComponents<AudioSource>()[0];

		// Runs after loaderSize is set above, since the refill reads LoaderSize.
		OnReloadComplete();
        refreshBulletTarget();
        Debug.Log("InitWeapon : attribute.bulletSpeed:" + attribute.bulletSpeed + " weaponID:" + weaponData.id + " weaponName:" + weaponData.WeaponName + " cdTime:" + attribute.cdTime);
    }


    //武器换弹后
    public virtual void OnReloadComplete()
    {
        isReloading = false;
        currentLoaderSize = LoaderSize;
    }

    // 武器开火
    public virtual void OnStartShooting()
    {
        isOpenFire = true;
        // Plays the legacy animation on each barrel that has one; null barrels are skipped.
        int transformSize = gunTransforms.Length;
        for(int i = 0; i < transformSize; i ++)
        {
			Transform currentTransform = gunTransforms[i];
			if(currentTransform == null || currentTransform.animation == null)
				continue;
			currentTransform.animation.Play();
		}
    }

    // 停止射击
    public virtual void OnStopShooting()
    {
        isOpenFire = false;
        int transformSize = gunTransforms.Length;
        for(int i = 0; i < transformSize; i ++)
        {
			Transform currentTransform = gunTransforms[i];
			if(currentTransform == null || currentTransform.animation == null)
				continue;
			currentTransform.animation.Stop();
		}
    }

    /// <summary>
    /// A hit is critical when Random.value falls below CritProb, so CritProb 0.2 crits about one
    /// shot in five, and critical damage is DmgPerBullet * CritRate. Without weaponData there is no
    /// spread. Returns whatever the spawner's Spawn reports.
    /// </summary>
    protected bool SpawnBullet(BulletSpawner spawner,float warmUpTime = 0,GameObject preBulletGo = null)
	{
        float randomAngle = 0;
		bool b = true;
		if(weaponData != null)
		{
			randomAngle = weaponData.randomAngle;
		}
        

		if(Random.value < CritProb)
		{
			b = spawner.Spawn(DmgPerBullet *CritRate, randomAngle,warmUpTime,weaponData,preBulletGo);					
		}
		else
		{
			b =	spawner.Spawn(DmgPerBullet, randomAngle,warmUpTime,weaponData,preBulletGo);	
		}
        return b;
	}

    /// <summary>
    /// The first GunFlashLight found among the children is shared by every spawner that has none
    /// yet, and each assignment points its lightPanel at gunFlashLight.
    /// </summary>
    public void refreshGunFlashLight()
    {
        GunFlashLight flashLight = GetComponentInChildren<GunFlashLight>();
        if (flashLight == null)
        {
            return;
        }
        if ( handGun != null && handGun.flashLight == null)
        {
            handGun.flashLight = flashLight;
            handGun.flashLight.lightPanel = gunFlashLight;
            Debug.Log("refreshGunFlashLight handGun : " + flashLight);
        }

        if ( shotGun != null && shotGun.flashLight == null)
        {
            shotGun.flashLight = flashLight;
            shotGun.flashLight.lightPanel = gunFlashLight;
            Debug.Log("refreshGunFlashLight shotGun : " + flashLight);
        }
        if (leftGun != null && leftGun.flashLight == null)
        {
            leftGun.flashLight = flashLight;
            leftGun.flashLight.lightPanel = gunFlashLight;
            Debug.Log("refreshGunFlashLight leftGun : " + flashLight);
        }

        if (rightGun != null && rightGun.flashLight == null)
        {
            rightGun.flashLight = flashLight;
            rightGun.flashLight.lightPanel = gunFlashLight;
            Debug.Log("refreshGunFlashLight rightGun : " + flashLight);
        }
        
    }

	public virtual void ExpandSpawner(int size)
	{}

    protected void PlayFireSoundFX()
    {
	  // Drops the sound when the previous one was less than _playShotSoundDelay seconds ago.
	  if (Time.time - _lastPlaySoundTime < _playShotSoundDelay)
        {
            return;
        }	   
        _lastPlaySoundTime = Time.time;

       
        if (mAds != null && mAds.clip)
        {


            soundFX.PlayOneShot(mAds.clip, 0);
        }
    }

    /// <summary>
    /// Plays the loop fire sound.
    /// </summary>
    protected void PlayLoopFireSound()
    {
        if (Time.time - _lastPlaySoundTime < _playShotSoundDelay)
        {
            return;
        }
        _lastPlaySoundTime = Time.time;


        if (mAds != null && mAds.clip)
        {


            // The loop flag is set before Play; StopLoopFireSound is what ends it.
            soundFX.loop = true;

            soundFX.Play(mAds.clip);
        }
    }

    public virtual void StartFire()
    {
    }

    public virtual void StopFire(bool destory = false)
    {

    }

    /// <summary>
    /// When auto fire is off, the IK target is closed, so spawners aim with bulletForward or the
    /// muzzle's forward instead.
    /// </summary>
    public void refreshBulletTarget()
    {
        if (movementMoter == null || movementMoter.ikTarget == null)
        {
            return;
        }
        movementMoter.ikTarget.refreshBulletTarget();
        if (!PlayerStoreData.Instance.AutoFire)
        {
            movementMoter.ikTarget.close = true;
        }
    }

    public IKTarget ikTarget
    {
        get
        {
            return movementMoter.ikTarget;
        }
    }

    protected void StopLoopFireSound()
    {
        if (mAds != null && mAds.clip)
        {  
            soundFX.Stop();
        }
    }

    protected void PlayReloadSoundFX()
    {
        if (mAds != null && mAds.clip)
        {

            soundFX.PlayOneShot(mAds.clip, 0);
        }
    }

    /// <summary>
    /// Returns each spawner's pooled bullets to GamePool when the weapon object is destroyed.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (handGun != null)
        {
            handGun.Destroy();
        }
        if (shotGun != null)
        {
            shotGun.Destroy();
        }
        if (leftGun != null)
        {
            leftGun.Destroy();
        }
        if (rightGun != null)
        {
            rightGun.Destroy();
        }
    }

    protected float CritProb
    {
        get{
            return attribute.critProb;
        }
        
    }
    /// <summary>
    /// A buff multiplies the base rate; critRate 2 with critScalePer 0.5 gives 3.
    /// </summary>
    protected float CritRate
    {
        get
        {
            return (attribute.critRate) * (1.0f + buffAttribute.critScalePer);
        }

    }
    /// <summary>
    /// dmgPerBullet 20 with dmgPerBulletPer 0.1 gives 22.
    /// </summary>
    protected float DmgPerBullet
    {
        get
        {
            return (attribute.dmgPerBullet) * (1.0f + buffAttribute.dmgPerBulletPer);

        }
    }
    /// <summary>
    /// The buff divides the cooldown, so a higher cdTimePer fires faster; cdTime 0.5 with cdTimePer
    /// 0.25 gives 0.4.
    /// </summary>
    protected float CDTime
    {
        get
        {
            return (attribute.cdTime) / (1.0f +buffAttribute.cdTimePer);
        }
    }

    public bool IsShooting
    {
        set { isOpenFire = value; }
        get { return isOpenFire;}
    } 
    /// <summary>
    /// Both percentages add to 1 and the product is truncated; loaderSize 30 with 0.1 and 0.05
    /// gives 34.5, which becomes 34.
    /// </summary>
    public int LoaderSize
    {
        get
        {
            return (int)((attribute.loaderSize)*(1.0f+buffAttribute.loaderSizePer + InnateManager.Load));

        }
    }

    public int CurrentLoaderSize
    {
        get { return currentLoaderSize; }
    }
}
