/*
 * Disc projectile that passes through damage targets up to a count and bounces off other surfaces.
 * `OnEnable` flattens its rotation to yaw, records the start point, makes the rigidbody kinematic
 * and sets a 10 s timer; with `hitBack` off it starts one hit ahead with a 2 s timer. On a
 * trigger, ignored layers are skipped and damage layers raise the hit count, passing `true` to
 * `triggerEvent` once `colliderCount` is reached. Any other contact reflects the heading off a
 * surface found by a raycast, then shows a sparkle.
 */
using UnityEngine;

public class FlyingDiscBullet : Bullet {
    public GameObject spriteGo;
    public float rotationSpeed = 3;
    public int colliderCount = 1;
    public bool hitBack = true;
    private int _currentColliderCount; 

    private Vector3 _srcPos = Vector3.zero;     

    protected override void Awake() {
        base.Awake();
    }
	
    protected override void OnEnable() {
        base.OnEnable();
		timeCounter = 10.0f;
		lifeTime = timeCounter;
        _currentColliderCount = 0;
        //去掉旋转，方便计算反射角度
        Vector3 euler = transform.rotation.eulerAngles;
        euler.x = euler.z = 0;
        transform.rotation = Quaternion.Euler(euler);
        _srcPos = transform.position;
        
        if (collider != null)
            collider.enabled = true;
        if (rigidbody != null)
            rigidbody.isKinematic = true;
        if (!hitBack) {
            // Starting the count at 1 makes the final hit come one target sooner; e.g. with
            // `colliderCount` 3 the third hit is final with `hitBack` on, the second with it off.
            _currentColliderCount = 1;
            timeCounter = 2;
        }
    }

    protected override void OnDisable() {
        base.OnDisable();
    }
	
    protected override void Update() {
        base.Update();

        if (spriteGo != null)
            spriteGo.transform.localEulerAngles = new Vector3(0, spriteGo.transform.localEulerAngles.y + Time.deltaTime * rotationSpeed, 0);
    }
	
    protected override void OnTriggerEnter(Collider other) {
        int targetLayer = 1 << other.gameObject.layer;

        if ((targetLayer & ignoreLayers.value) > 0) {
            return;  
        }
            
        if ((targetLayer & damageObjectLayer.value) > 0) {
            _currentColliderCount++;
            // The final allowed hit passes `true`, earlier hits `false`.
            if (colliderCount <= _currentColliderCount)
                triggerEvent(other, true, Vector3.zero);
            else
                triggerEvent(other, false, Vector3.zero);
            return; 
        }    
        if (hitBack) {
            // The ray start backs up toward `_srcPos` by at most 2 units so the forward cast
            // begins before the surface. E.g. after moving 5 units it starts 2 back; after moving
            // 1 it starts at `_srcPos`.
            float maxDistance = Vector3.Distance(_srcPos, transform.position);
            float rayDistance = 2.0f;
            if (maxDistance >= rayDistance)
                maxDistance = rayDistance;
            Ray ray = new Ray(transform.position, _srcPos - transform.position);
            Vector3 startPoint = ray.GetPoint(maxDistance);
            ray = new Ray(startPoint, transform.forward);
            RaycastHit rcHit = new RaycastHit();
            if (!Physics.Raycast(ray, out rcHit))
                return;   
            // This reflects the travel direction about the surface normal.
            Vector3 v = Vector3.Reflect(transform.forward, rcHit.normal);
            transform.forward = v;
            Vector3 euler = transform.rotation.eulerAngles;
            // The reflected heading is flattened to yaw so the disc keeps travelling horizontally.
            euler.x = euler.z = 0;
            transform.rotation = Quaternion.Euler(euler);
            // The bounce point becomes the back-off origin for the next contact.
            _srcPos = transform.position;
        }
        ShowSparkle(other.gameObject, string.Empty, Vector3.zero);
    }
	
}
