/*
 * Rocket that flies straight along its forward axis and explodes when its timer runs out or it
 * touches a collider outside `ignoreLayers`. `Blast` disables the component, which stops `Update`
 * from moving it, and spawns the explosion prefab from `GamePool` near road height. The
 * explosion's `ExplosionDmg` receives the bullet's damage and damage layers. Direct trigger hits
 * on damage layers also apply hit-back damage.
 */
using UnityEngine;

public class RocketBullet : Bullet {
    public ParticleEmitter smoke = null;
    public GameObject sparkelPrefab;
    public bool shakeCamera = true;
    
    private void Start() {
        Debug.Log("RocketBullet start : " + gameObject.name);
        canPenetrate = false;
    }

    private void OnEnable() {
        if (smoke != null) 
            smoke.Emit();
        timeCounter = lifeTime;
    }

    protected override void OnDisable() {
        base.OnDisable();
        if (smoke != null) {
            smoke.emit = false;
            smoke.ClearParticles();
        }
    }

    protected override void Update() {
        if( timeCounter <= 0){
            // `Blast` returns early once the component is disabled, so a timeout and a trigger
            // cannot both explode the rocket.
            Blast();
        }
        timeCounter -= Time.deltaTime;     
        transform.position += transform.forward * Time.deltaTime * speed;
    }

    private void Blast() {
        if (!this.enabled)
            return;
        this.enabled = false;
        Vector3 pos = CommonFunction.getRoadPosition(transform.position);
        pos.y += 0.1f;
        GameObject effect = VelteLix.GamePool.spawn(sparkelPrefab, pos, Quaternion.identity, true);
        ExplosionDmg dmg = effect.GetComponent<ExplosionDmg>();
        // Only `dmgInfo` and the layer mask are written; `playerDmgInfo` keeps whatever the
        // prefab's component already has.
        if (dmg == null)
            dmg = effect.AddComponent<ExplosionDmg>();
        dmg.dmgInfo = new BuffDmgInfo(bulletInfo.dmg, bulletInfo.effect, bulletInfo.shooter, DamageType.Weapon, 0); 
        dmg.dmgObjectLayer = damageObjectLayer;
    }
	
    private void OnTriggerEnter(Collider other) {
        // The camera shakes on every trigger contact, before any filtering.
        if (shakeCamera)
            VelteLix.GameUtil.damagableItemDestoryShakeCamera();
        if (other == null || other.gameObject == null)
            return;
        
        // Player-tagged colliders neither detonate the rocket nor take its direct damage.
        if (other.gameObject.tag == null || other.gameObject.tag == "Player")
            return;
        
        int targetLayer = 1 << other.gameObject.layer;
        if ((targetLayer & ignoreLayers.value) == 0) 
            Blast();

        if ((targetLayer & (int)damageObjectLayer) > 0) {
            BuffDmgInfo dmg = new BuffDmgInfo(bulletInfo.dmg, BuffTypes.HIT_BACK, bulletInfo.shooter, DamageType.Other, 0);
            VelteLix.DamageManager.instance.applyDamage(other.gameObject, dmg);
        }
    }
}
