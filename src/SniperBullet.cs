using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SniperBullet : Bullet {
    private LineRenderer _lineRender;
    private Vector3 _endPosition;
    private GameObject _qiangKou;
    private QiangKouAnchor _qiangKouAnchor;
    private float _maxDistance = 50;
	
    protected override void Awake() {
        base.Awake();
    }

    protected override void OnEnable() {
        if (playerGo == null) {
            Debug.Log("SniperBullet PlayerGo is null");	
            return;
        }
        base.OnEnable();
        _qiangKou = VelteLix.GameObjectUtil.findChild(gunTransforms[0].gameObject, "QiangKou");
        if (_qiangKou == null) {
            Debug.Log("SniperBullet QiangKou is null, gunTransforms: " + gunTransforms[0].name);
            return;
        }
        
        _qiangKouAnchor = _qiangKou.GetComponent<QiangKouAnchor>();
        
        StartCoroutine(waitForDestory());
    }

    protected override void OnDisable() {
        base.OnDisable();
    }
  
    IEnumerator waitForDestory () {
		float delay = 0.05f;
        refreshPosition();
        //伤害分段
        yield return new WaitForSeconds(delay * 0.3f);
        hitZombie();
        yield return new WaitForSeconds(delay * 0.7f);
		if( _lineRender != null)
        	_lineRender.enabled = false;
        this.enabled = false;
   }

    //更新子弹终结点位置
    private void refreshPosition () {
        Vector3 a = _qiangKouAnchor.position;
        Vector3 b = _qiangKouAnchor.forward;
        // Zeroing `y` keeps the aim horizontal, and the end point is set back to muzzle height.
        b.y = 0f;
        Ray ray = new Ray(a, b);
        _endPosition = ray.GetPoint(_maxDistance);
        _endPosition.y = a.y;
        _lineRender = GetComponent<LineRenderer>();
        _lineRender.enabled = true;
        _lineRender.SetPosition(0, a);
        _lineRender.SetPosition(1, _endPosition);   
    }

    private void hitZombie () {
        // This is used as the maximum perpendicular distance from the aim line, 3 units.
        float maxAngle = 3;
        GameObject[] team01 = null;
        GameObject[] team02 = null;
        List<GameObject> team = null;
        team01 = FindTag.instance.finds("Zombie");
        team02 = FindTag.instance.finds("DamagableItem");
        team = new List<GameObject>();
        // Zombies and `DamagableItem` objects are both candidates.
        team.AddRange(team01);
        team.AddRange(team02);
        for (int i = 0, team_cnt = team.Count; i < team_cnt; i++) {
           GameObject instance = team[i];
           if( instance == null || !instance.activeSelf)
                continue;
           ZombieAIStateController zombieAIState = instance.GetComponent<ZombieAIStateController>();
           if( zombieAIState != null && (  zombieAIState.CurrentState == ZombieState.UnderGround || zombieAIState.CurrentState == ZombieState.DieBlasting || zombieAIState.CurrentState == ZombieState.Dying ))
               continue;
		   SkinnedMeshRenderer zombieSkin = instance.GetComponentInChildren<SkinnedMeshRenderer>();
		   if( zombieSkin != null && !zombieSkin.enabled)
               continue;
           // This is the angle in degrees between the aim and the direction to the target; above
           // 90 the target is behind the muzzle.
           float angle = Mathf.Acos(Vector3.Dot(_qiangKouAnchor.forward.normalized, (instance.transform.position - _qiangKouAnchor.position).normalized)) * 180 / Mathf.PI;
		   if( angle > 90)
                continue;
		   float distPos = Vector3.Distance(instance.transform.position, _qiangKouAnchor.position);
           // This gives the perpendicular distance from the aim line. E.g. 10 units away at 10°
           // gives about 1.74, which is hit; at 20° it gives 3.42, which is skipped. No distance
           // cap is applied, only this width.
           float dist = Mathf.Sin(angle / 180 * Mathf.PI) * distPos;
           if (dist > maxAngle)
               continue;
            // Every target inside the corridor is damaged, so the shot pierces.
            VelteLix.DamageManager.instance.applyDamage(instance, bulletInfo);
        }
    }
    protected override void Update() {    
    }
	
    protected override void OnTriggerEnter(Collider other) {
        
    }
}
