/*
 * A thrown fire bomb that spins while it moves. When it touches a collider on layer 24 that isn't
 * tagged Player, it spawns a pooled fire patch at road level, gives the patch its damage settings,
 * calls the patch's Refresh and returns itself to the pool. The thrower fills in dmg and applier,
 * and the patch's FireBurn deals the damage.
 */
using UnityEngine;
[RequireComponent(typeof(Collider))] 
public class FireBomb : MonoBehaviour {
    [HideInInspector]
    public float dmg;
    [HideInInspector]
    public GameObject applier;
    public LayerMask dmgMask;
    public GameObject firePrefab;
    public float dmgCoeff = 2.5f;
    public float range = 3f;
    public float duration = 2f;
    public float baseDmg = 20f;
    void FixedUpdate(){
        // The spin rate grows with squared speed, and below 0.1 the bomb stops turning.
        float speedSqrt = rigidbody.velocity.sqrMagnitude;
        if(speedSqrt > 0.1f){
            transform.RotateAroundLocal(transform.right,speedSqrt * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Player")
            return;

        if (collision.gameObject.layer != 24) return;

        Vector3 flamePos = CommonFunction.getRoadPosition(transform.position);
        flamePos.y += 0.1f;
        GameObject flame = VelteLix.GamePool.spawn(firePrefab, flamePos,
                                                    firePrefab.transform.rotation,
                                                    true);
        FireBurn fireScript = flame.GetComponent<FireBurn>();
        if (fireScript == null)
        {
            fireScript = flame.AddComponent<FireBurn>();
        }
        fireScript.dmgMask = dmgMask;
        fireScript.applier = applier;

        // The total is split into duration + 1 parts, and one part serves both as the first hit
        // and as the per-second burn: dmg 10, baseDmg 20 and duration 2 give 30 / 3 = 10.
        float tempDmg = (dmg + baseDmg) / (duration + 1f);
        fireScript.burnDmgPerSec = tempDmg;
        fireScript.dmg = tempDmg;
        fireScript.range = range;
        fireScript.duration = duration;
        fireScript.Refresh();

        VelteLix.GamePool.despawn(gameObject);
    }

}
