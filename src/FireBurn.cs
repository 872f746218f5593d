/*
 * A fire patch whose trigger sphere, of radius range, damages objects on dmgMask layers that enter
 * it. The patch despawns itself after its particle system's duration. Whoever spawns it sets its
 * fields, and Refresh then applies them.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

[RequireComponent(typeof(ParticleSystem))]
public class FireBurn : MonoBehaviour
{
    public GameObject applier;
    public float dmg = 0;
    public float burnDmgPerSec = 0;
    public float range = 0;
    public LayerMask dmgMask;
    public float duration;
    ParticleSystem ps;

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        // A pooled patch is enabled before its spawner sets range, so the call from OnEnable stops
        // here and the spawner's later Refresh does the setup.
        if (range <= 0) return;
        SphereCollider sphere = gameObject.GetComponent<SphereCollider>();
        if (sphere == null)
        {
            sphere = gameObject.AddComponent<SphereCollider>();
        }
        sphere.enabled = true;
        sphere.isTrigger = true;
        sphere.radius = range;
        Debug.Log("radius:" + sphere.radius + " range:" + range);
        if (ps == null)
        {
            ps = GetComponent<ParticleSystem>();
        }
        // The lifetime comes from the particle system, not from the duration field.
        StartCoroutine(WaitForEndFire(ps.duration));
    }

    IEnumerator WaitForEndFire(float duration)
    {
        yield return new WaitForSeconds(duration);
        GamePool.despawn(gameObject);
        yield break;
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter other:" + other.name);
        // The layer index becomes its mask bit (layer 8 gives 256), which is then tested against
        // dmgMask.
        int dmgMaskValue = 1 << other.gameObject.layer;
        if ((dmgMask.value & dmgMaskValue) > 0)
        {
            // Each entry gets two effects: an immediate physical hit of dmg, and a damage buff of
            // burnDmgPerSec that lasts duration.
            DamageManager.instance.applyDamage(other.gameObject, 
                                               new BuffDmgInfo(dmg, DamageType.PHYSICAL, applier, DamageType.Item));
            DamageManager.instance.applyDamage(other.gameObject,
                                               new BuffDmgInfo(burnDmgPerSec, BuffTypes.DMG, applier, DamageType.Item, duration));
        }
    }
}
