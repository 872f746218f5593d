/*
 * Stationary pooled object that lands near the shooter, pulls zombies toward itself and damages
 * those that reach it. `OnEnable` picks the landing point in order: the nearest eligible zombie
 * within `putBulletRange` and a 20° cone, else a raycast hit along the player's facing within that
 * range, else 2 units ahead. The point's height is then set to the main player's. The coroutine
 * `tick` waits 1 s, then runs `attackTick` every 0.3 s until 7 s after enable, and then disables
 * the component and stops the particles. `attackTick` claims zombies through
 * `belongToStomeBullet`, tweens them to the center and damages those within 0.5 units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StomeBullet : Bullet {
    public float range = 15f;
    public float putBulletRange = 5f;
    public GameObject spriteGo;
    private float _startTime;
	private ParticleSystem[] _particles;
	
    private Vector3 _targetPos = Vector3.zero; 
    /// <summary>
    /// `_tweenMap` records zombies whose `MoveTo` tween has already started, so the tween is not
    /// restarted every tick. It is cleared on enable and on disable.
    /// </summary>
    private VelteLix.HashMap _tweenMap = new VelteLix.HashMap();
    protected override void Awake() {
        base.Awake();
    }
	
    protected override void OnEnable() {
        // Without `playerGo` nothing is placed and no tick starts.
        if (playerGo == null)  {
            Debug.Log("Bullet PlayerGo is null"); 
            return;
        }
        base.OnEnable();
        GameObject player = CommonFunction.getMainPlayer(false); 
		
        _targetPos = transform.position; 
		
        _particles = GetComponentsInChildren<ParticleSystem>();
        // The ray starts at the spawn position but follows the player's facing.
        Ray ray = new Ray(transform.position, playerGo.transform.forward);

		//射击方向有没有敌人
        GameObject nearestZombie = findMinDistanceZombie();
        if (nearestZombie != null) {
            _targetPos =  nearestZombie.transform.position;
        } else {
			// 射击方向撞墙
            RaycastHit rcHit = new RaycastHit();
            if (Physics.Raycast(ray, out rcHit, putBulletRange)) {
                // This uses the hit point on the object.
                _targetPos = rcHit.point;
            } else {
                _targetPos = ray.GetPoint(2);
            }
        }
        if (player != null) {
            _targetPos.y = player.transform.position.y;
        }
        transform.position = _targetPos;
        // `timeCounter` is reused here as the total active time, measured against `_startTime` in
        // `tick`.
        timeCounter = 7.0f;
        _startTime = Time.time;
	
        _tweenMap.clear();
        transform.rotation = Quaternion.Euler(Vector3.zero);
        showParticles();
        StartCoroutine(tick());
        Debug.Log("StomeBullet start position:" + transform.position);
    }

    protected override void OnDisable() {
        base.OnDisable();
        hideParticles();
        _tweenMap.clear();
    }

    private GameObject findMinDistanceZombie() {
        GameObject[] team = null;
        team = FindTag.instance.finds("Zombie");
        List<GameObject> teamList = new List<GameObject>();
        teamList.AddRange(team);
        if (teamList.Count == 0)
            return null;
        GameObject min = null;
        // Any zombie that passes the range check beats 1000, since it must lie within
        // `putBulletRange`.
        float minDist = 1000;
        Vector3 selfPos = transform.position;
        for (int i = 0, team_cnt = teamList.Count; i < team_cnt; i++) {
            GameObject instance = teamList[i];
            if (instance == null || !instance.activeSelf)
                continue;
            ZombieAIStateController zombieAIState = instance.GetComponent<ZombieAIStateController>();
            if (zombieAIState != null && (zombieAIState.CurrentState == ZombieState.UnderGround || zombieAIState.CurrentState == ZombieState.DieBlasting || zombieAIState.CurrentState == ZombieState.Dying))
                continue;
			SkinnedMeshRenderer zombieSkin = instance.GetComponentInChildren<SkinnedMeshRenderer>();
		    if( zombieSkin != null && !zombieSkin.enabled)
                continue;
            Vector3 pos = instance.transform.position;
            float dist = VelteLix.MathUtil.getSimpleDistance(pos, selfPos);
            if (dist > putBulletRange)
                continue;
            // The cone uses the spawn rotation, because the rotation is only reset after this
            // search.
            if (Vector3.Angle(pos - selfPos, transform.forward) > 20)
                continue;
            if (minDist > dist) {
                minDist = dist;
                min = instance;
            }
        }
        return min;
    }
    protected override void Update() {
        // The position is pinned every frame.
        transform.position = _targetPos;
    }
    protected override void OnTriggerEnter(Collider other) {
    }

    IEnumerator tick(){
        float sizeDelay = 1;
        yield return new WaitForSeconds(sizeDelay);
        while (this.enabled) {
            // E.g. enabled at t=10: pulls happen at 11, 11.3 and so on, and the first check after
            // t=17 ends the loop. The loop also ends if something else disables the component.
            if (Time.time - _startTime > timeCounter) {
                this.enabled = false;
                hideParticles();
                yield break;
            }
            attackTick();
            yield return new WaitForSeconds(0.3f);
        }
    }

    private void attackTick() {
        GameObject[] team = null;
        team = FindTag.instance.finds("Zombie");
        List<GameObject> teamList = new List<GameObject>();
        teamList.AddRange(team);
        if (teamList.Count == 0)
            return;
        Vector3 center = transform.position;
        for (int i = 0, team_cnt = teamList.Count; i < team_cnt; i++)
        {
            GameObject instance = teamList[i]; 
            if (instance == null || !instance.activeSelf)
                continue;
            ZombieAIStateController zombieAIState = instance.GetComponent<ZombieAIStateController>();
            if (zombieAIState == null)
                continue;
            //不是这块大石头的追踪目标
            if (zombieAIState.belongToStomeBullet != null) {
                //检查目标是否要变成不追踪这块大石头
                if (!zombieAIState.belongToStomeBullet.enabled)
                    zombieAIState.belongToStomeBullet = null;
                // A zombie claimed by another active stone is skipped, so each zombie is pulled by
                // at most one stone.
                if (zombieAIState.belongToStomeBullet != null && zombieAIState.belongToStomeBullet != this) 
                            continue;
            }
            //正在mark或者挖洞
            if (zombieAIState.CurrentState == ZombieState.UnderGround || zombieAIState.CurrentState == ZombieState.DieBlasting || zombieAIState.CurrentState == ZombieState.Dying)
                continue;
            Vector3 pos = instance.transform.position;
            // Only horizontal distance counts, so height differences do not take a zombie out of
            // range.
            float dist = VelteLix.MathUtil.distanceXZ(pos, center);
            if (dist > range)
                continue;
            //丧尸还不属于谁的追踪目标
            if (zombieAIState.belongToStomeBullet == null) {
                // A zombie is claimed only once it is in range. The claim is not dropped here if
                // it later leaves range; it ends only when this stone is disabled.
                zombieAIState.belongToStomeBullet = this;
            }
            if (zombieAIState.CurrentState == ZombieState.Chasing)
                zombieAIState.SetState(ZombieState.Wondering);
            if (dist > 0.5f) {
                if (!_tweenMap.contains(instance)) {
                    _tweenMap.put(instance, "Y");
                    // The tween time is distance/5, a pull of about 5 units per second; e.g. 10
                    // units takes 2 s.
                    iTween.MoveTo(instance, center, dist / 5.0f);   
                }
                instance.transform.LookAt(center);
                // After `LookAt` the forward is flipped, so the zombie faces away from the center
                // while it is dragged.
                instance.transform.forward = -instance.transform.forward;
            } else {
                // Leaving the map lets a zombie that drifts out again get a fresh tween. Zombies
                // within 0.5 units take damage on every 0.3 s tick.
                _tweenMap.remove(instance);
                if (bulletInfo != null) 
                    VelteLix.DamageManager.instance.applyDamage(instance, bulletInfo);
            }
        }
    }    

	void showParticles () {

        // Both particle helpers use the children cached in `OnEnable`, so they do nothing before
        // the first enable.
        if(_particles == null || _particles.Length == 0)
            return;
        for (int i = 0; i < _particles.Length; i++) {
			ParticleSystem instance = _particles[i];
            if (instance == null)
                continue;
            instance.Play();
        }
	}
	
	void hideParticles () {
        if(_particles == null || _particles.Length == 0)
            return;
        for (int i = 0; i < _particles.Length; i++) {
			ParticleSystem instance = _particles[i];
            if (instance == null)
                continue;
			
            instance.Stop();
        }
	}
}
