/*
 * A timed grenade that spins while it moves. Once enabled it waits time seconds, then spawns a
 * pooled explosion at its own position, hands it the damage mask and an explosion hit of dmg +
 * baseDmg, and despawns itself.
 */
using UnityEngine;
using System.Collections;

public class Grenade : MonoBehaviour {
    [HideInInspector]
    public float dmg;
    [HideInInspector]
    public GameObject applier;
    public LayerMask dmgMask;
    
    public GameObject explosionPrefab;
    public float time;
    public float dmgCoeff = 0.9f;
    public float baseDmg = 20;

    void OnEnable()
    {
        StartCoroutine(Bomb());
    }
    void FixedUpdate(){
        float speedSqrt = rigidbody.velocity.sqrMagnitude;
        if(speedSqrt > 0.1f){
            transform.RotateAroundLocal(transform.up, speedSqrt * 0.5f * Time.deltaTime);
        }
    }

    IEnumerator Bomb()
    {
        // dmg, applier and dmgMask are read only after this wait, so a thrower that sets them
        // right after spawning is still in time.
        yield return new WaitForSeconds(time);
        GameObject explosion = VelteLix.GamePool.spawn(explosionPrefab, true);
        explosion.transform.position = transform.position;
        ExplosionDmg script = explosion.GetComponent<ExplosionDmg>();
        if (script == null)
        {
            script = explosion.AddComponent<ExplosionDmg>();
        }
        script.dmgObjectLayer = dmgMask;
        // The thrower's dmg is added to baseDmg as a single flat explosion value.
        script.dmgInfo = new BuffDmgInfo(dmg + baseDmg, DamageType.EXPLOSION, applier, DamageType.Item);
        VelteLix.GamePool.despawn(gameObject);
    }
}
