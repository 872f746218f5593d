/*
 * Short-range spray weapon that deals damage through a cone check rather than travelling bullets.
 * InitWeapon spawns one pooled spray object, pins it to the QiangKou anchor, and starts both the
 * shootTick coroutine and a timer that hides the spray when the player stops firing.
 * OnStartShooting spends a round, respawns the spray if StopFire returned it, stamps _shootTime
 * and restarts shootTick if it has ended. shootTick shows the spray and calls findDamageZombie
 * once per CDTime while shots keep coming, and hides it otherwise; Update keeps the spray at the
 * muzzle, aimed at the IK target.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using VelteLix;

public class SingleHandFireGun : Weapon {

    private BulletInfo _bulletInfo;
    private GameObject _fireBullet;
    /// <summary>
    /// Time.time of the latest OnStartShooting; shootTick treats the spray as stopped once this is
    /// more than 1 second old.
    /// </summary>
    private float _shootTime = 0.0f;
    private ParticleSystem[] _particles;
    private Bullet _bullet;
    private GameObject _bulletPrefab;
    private Transform _gunTransform;

    private GameObject _qiangKou;
    private SinglePlayerController _playerController;
    private Timer _timer;

    private QiangKouAnchor _qiangKouAnchor;

    /// <summary>
    /// Reach of the spray; findDamageZombie also requires targets within 20 degrees of its
    /// direction.
    /// </summary>
    private float attackRange = 7;
    /// <summary>
    /// True while no shootTick loop is running: shootTick clears it on entry and sets it again on
    /// exit, and OnStartShooting starts a new loop only while it is true.
    /// </summary>
    private bool _fireClose = true;
    public override void InitWeapon(WeaponData weaponData, CharacterStatus charState, int weaponGrade)
    {
        base.InitWeapon(weaponData, charState, weaponGrade);

        _playerController = GetComponent<SinglePlayerController>();
    
        var fireAnim = GetComponent<PlayerAnimation>().shoot;
        // Speed equals the clip length, so the clip plays in 1 second whatever its length: a 2 s
        // clip runs at speed 2.
        animation[fireAnim.name].speed = fireAnim.length;

        _bulletInfo = new BulletInfo();
        _bulletInfo.dmg = DmgPerBullet;
        _bulletInfo.effect = 0;
        _bulletInfo.shooter = this.gameObject;
        Debug.Log("~~~~~~~@@@@@@@@@@~~~~喷冰枪伤害值1：" + _bulletInfo.dmg);
        _bulletPrefab = (GameObject)SceneTools.LoadResources("Weapons/Weapons/Bullet/InstantBullet_" + gunName, typeof(GameObject));

        // Without a prefab, the spray, the muzzle lookup, shootTick and the timer are all skipped.
        if (_bulletPrefab == null)
        {
            Debug.Log("bulletPrefab is null, gunName:" + gunName);
            return;
        }
        _gunTransform = gunTransforms[0];

        _fireBullet = GamePool.spawn(_bulletPrefab, true);
        _particles = _fireBullet.GetComponentsInChildren<ParticleSystem>();
        _bullet = _fireBullet.GetComponent<Bullet>();

        _qiangKou = GameObjectUtil.findChild(_gunTransform.gameObject, "QiangKou");
        if (_qiangKou != null)
        {
            _qiangKouAnchor = _qiangKou.GetComponent<QiangKouAnchor>();
            if (_qiangKouAnchor == null)
            {
                _qiangKouAnchor = _qiangKou.AddComponent<QiangKouAnchor>();
            }
            // The hero aims from this muzzle too: a sprayer has no bullet spawner to give it one.
            movementMoter.qiangKouAnchor = _qiangKouAnchor;
            _fireBullet.transform.localScale = Vector3.one;
            _fireBullet.transform.localPosition = Vector3.zero;
            _fireBullet.transform.localRotation = Quaternion.Euler(Vector3.zero);
            _fireBullet.transform.position = _qiangKouAnchor.position;
        }
        // StartCoroutine runs shootTick up to its first yield at once; the hideParticles call
        // after it hides the spray whichever branch that first pass took.
        StartCoroutine(shootTick());

        hideParticles();

        // Timer(300) calls timerHandler on its TIMER events, giving a second path, next to
        // shootTick, for hiding the spray once the player stops firing.
        _timer = new Timer(300);
        _timer.addEventListener(Events.TIMER, timerHandler);
        _timer.start();

        Debug.Log("SingleHandFireGun : " + CDTime + " particles:"+_particles.Length);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (_timer != null)
        {
            _timer.stop();
        }
        hideParticles();
        GamePool.despawn(_fireBullet);
    }
    public override void StartFire()
    {
        base.StartFire();
        Debug.Log("SingleHandFireGun StartFire");

        if (_fireBullet != null)
        {
            _fireBullet.show();

            showParticles();
        }
    }
    public override void StopFire(bool destory = false)
    {
        // The base class is always told not to destroy. The flag only decides whether the spray
        // goes back to the pool, which also ends shootTick's loop, or is just hidden.
        base.StopFire(false);
        Debug.Log("SingleHandFireGun StopPlayFire");

        hideParticles();
        if (destory)
        {
            if (_fireBullet != null)
            {
                GamePool.despawn(_fireBullet.gameObject);
                _fireBullet = null;
            }
        }
        else if (_fireBullet != null)
        {
            _fireBullet.hide();
        }
    }
    public override void OnStartShooting()
    {
        currentLoaderSize--;

        // Respawns the spray after StopFire(true) returned it, refreshing _particles and _bullet
        // so they belong to the new object.
        if (_fireBullet == null)
        {
            Debug.Log("_fireBullet is null,  _fireBullet:" + _fireBullet);

            _fireBullet = GamePool.spawn(_bulletPrefab, true);
            _particles = _fireBullet.GetComponentsInChildren<ParticleSystem>();
            _bullet = _fireBullet.GetComponent<Bullet>();
        }

        // _qiangKouAnchor is set whenever _qiangKou is found, because InitWeapon adds the
        // component if it is missing, so the anchor is usable here.
        if (_qiangKou != null)
        {
            _fireBullet.transform.localScale = Vector3.one;
            _fireBullet.transform.localPosition = Vector3.zero;
            _fireBullet.transform.localRotation = Quaternion.Euler(Vector3.zero);
            _fireBullet.transform.position = _qiangKouAnchor.position;
        }

        if (_fireClose)
        {
            StartCoroutine(shootTick());
        }


       

        if (_fireBullet != null && !_fireBullet.activeSelf)
        {
            _fireBullet.show();
            PlayLoopFireSound();
        }
        _shootTime = Time.time;

       if (CurrentLoaderSize == 0)
        {
            isReloading = true;
            PlayReloadSoundFX();
            GetComponent<PlayerAnimation>().OnStartReload();
        }
    }

    private void timerHandler(Events evt)
    {
        // Hides only a visible spray, and only when the controller reports the fire input off.
        if (_playerController != null && !_playerController.fire && _fireBullet != null && _fireBullet.activeSelf)
        {
           hideParticles();
        }
    }

    IEnumerator shootTick()
    {
        if (_fireBullet == null)
        {
            yield break;
        }
        float delay = 0.2f;
        _fireClose = false;
        while (this.enabled && _fireBullet != null)
        {
            // Example: Time.time 10.0 and _shootTime 8.7 give 1.3 > 1, so the spray hides and the
            // loop polls every 0.2 s until a new shot arrives.
            if (Time.time - _shootTime > 1.0f || (_playerController != null &&  !_playerController.fire))
            {
                // 隐藏
                if (_fireBullet.activeSelf)
                {
                    hideParticles();
                }

                
                yield return new WaitForSeconds(delay);
            }
            else
            {
                // 显示
                if (!_fireBullet.activeSelf)
                {
                    showParticles();
                }
                // Damage is applied once per CDTime: with CDTime 0.25, each target in the cone is
                // hit 4 times a second.
                findDamageZombie();

                yield return new WaitForSeconds(CDTime);
            }
        }
        // Reached when the component is disabled or the bullet was returned to the pool, letting the next shot start a new tick.
        _fireClose = true;

        hideParticles();
        yield break;
    }

    private void findDamageZombie()
    {
        // Targets are the objects tagged Zombie or DamagableItem; with none found, the tick does
        // nothing.
        GameObject[] zombies = FindTag.instance.finds("Zombie", false);
        GameObject[] damageIteams = FindTag.instance.finds("DamagableItem", false);
        List<GameObject> beams = new List<GameObject>();
        beams.AddRange(zombies);
        beams.AddRange(damageIteams);
        if (beams.Count == 0)
        {
            return;
        }

        // A fresh BulletInfo per tick picks up the current DmgPerBullet and is shared by every
        // target hit in this tick.
        _bulletInfo = new BulletInfo();
        _bulletInfo.dmg = DmgPerBullet;
        _bulletInfo.effect = 0;
        _bulletInfo.shooter = this.gameObject;

        ZombieAIStateController zombieAICtr;
        SkinnedMeshRenderer skinnedMeshRenderer;
        DamagableItem damagableItem;
        FireEffect fireEffect;

        Vector3 zombiePosition;
        Vector3 firePosition;
        Vector3 fireForward;

        // Both branches put the cone's apex at this character; only the direction differs, either
        // the spray's forward (aimed by Update) or the character's forward.
        if (_qiangKouAnchor != null)
        {
            firePosition = transform.position;
            fireForward = _fireBullet.transform.forward;
        }
        else
        {
            firePosition = transform.position;
            fireForward = transform.forward;
        }

        foreach (GameObject zombie in beams) {

            if (zombie == null || !zombie.activeSelf)
            {
                continue;
            }
            zombieAICtr = zombie.GetComponent<ZombieAIStateController>();
            if (zombieAICtr != null && (zombieAICtr.CurrentState == ZombieState.UnderGround ||
                                        zombieAICtr.CurrentState == ZombieState.DieBlasting ||
                                        zombieAICtr.CurrentState == ZombieState.Dying))
            {
                continue;
            }

            skinnedMeshRenderer = zombie.GetComponentInChildren<SkinnedMeshRenderer>();
            if (skinnedMeshRenderer != null && !skinnedMeshRenderer.enabled)
            {
                continue;
            }

            damagableItem = zombie.GetComponent<DamagableItem>();
            if (damagableItem != null && damagableItem.Life <= 0)
            {
                continue;
            }

            zombiePosition = zombie.transform.position;

            if (MathUtil.getSimpleDistance(zombiePosition, firePosition) > attackRange)
            {
                continue;
            }

            // The cone's half-angle is 20 degrees: a target at (1,0,1) from the apex, with forward
            // (0,0,1), is 45 degrees off and is skipped.
            if (Vector3.Angle(zombiePosition - firePosition, fireForward) > 20.0f)
            {
                continue;
            }

            fireEffect = zombie.GetComponent<FireEffect>();
            if (fireEffect == null)
            {
                fireEffect = zombie.AddComponent<FireEffect>();
            }

            // 加火烧/冰冻 标记
            if (_bullet != null)
            {
                // Fire bullets burn and every other kind freezes; with no Bullet component neither
                // mark is set, but damage still applies.
                if (_bullet.bulletKind == BulletKind.Fire)
                {
                    fireEffect.startBurn();
                }
                else
                {
                    fireEffect.startFrozen();
                }
                
            }

           
            VelteLix.DamageManager.instance.applyDamage(zombie, _bulletInfo);
        }
    }


    private void showParticles()
    {
        if (_particles == null || _particles.Length == 0)
        {
            return;
        }

        // The spray object is activated here, so showing also undoes the SetActive(false) done in
        // hideParticles.
        _fireBullet.SetActive(true);

        foreach (ParticleSystem particle in _particles)
        {
            if (particle == null)
            {
                continue;
            }

            particle.Play();
        }
        PlayLoopFireSound();
    }

    private void hideParticles()
    {
        // Unlike showParticles, this also needs the spray object, because it deactivates it after
        // stopping the particles and the loop sound.
        if (_particles == null || _particles.Length == 0 || _fireBullet == null)
        {
            return;
        }

        foreach (ParticleSystem particle in _particles)
        {
            if (particle == null)
            {
                continue;
            }

            particle.Stop();
        }
        StopLoopFireSound();

        _fireBullet.SetActive(false);
    }

    void Update()
    {
       
        if (_qiangKouAnchor != null && _fireBullet != null && _fireBullet.activeSelf)
        {

            _fireBullet.transform.position = _qiangKouAnchor.position;

            if (movementMoter.ikTarget != null)
            {
                _fireBullet.transform.forward = movementMoter.ikTarget.target.position - _qiangKouAnchor.position;
            }
            else
            {
                _fireBullet.transform.forward = transform.forward;
            }
        }
    }
}
