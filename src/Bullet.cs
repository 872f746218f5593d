/*
 * Moves a projectile forward each frame and turns contacts into hit effects and queued damage.
 * OnEnable sets the lifetime and rolls the bullet about its forward axis toward the camera. It
 * then decides whether the bullet travels as a ray bullet: if so, the collider is disabled and a
 * raycast fixes an end point, which Update reaches by measuring travel along x before reporting
 * the hit through triggerEvent. Otherwise the collider stays on and OnTriggerEnter reports
 * contacts. triggerEvent drops the shooter and ignored layers, picks blood or sparks, and passes
 * bulletInfo to DamageManager, which also supplies the zombie list that Update scans on the way.
 */
using UnityEngine;
using VelteLix;

public class Bullet : MonoBehaviour
{
	public GameObject playerGo;
    public float speed;
    public float lifeTime;
    public bool canPenetrate;//子弹是否能穿透障碍物
    public BulletInfo bulletInfo;
    public LayerMask damageObjectLayer;
    public Transform[] gunTransforms;
    /// <summary>
    /// Seconds left to fly; Update counts it down and disables the component once it is zero or
    /// below.
    /// </summary>
    protected float timeCounter;
    public BulletKind bulletKind = BulletKind.Bullet;
    public LayerMask ignoreLayers;
    public bool canKillPlayer;
    public bool billbroad = false;  // 使图片角度根据方向变化
    public bool destroyOnHit;
    public GameObject lineSprite;
    public GameObject bulletHeadGo;

    /// <summary>
    /// Awake clears this when the name forces ray travel, and OnEnable sets it when the damage
    /// layers include a player layer; MustRayBullet still wins in the OnEnable check.
    /// </summary>
    public bool DisableRayBullet = false;
    public bool MustRayBullet = false;

    private GameObject sparkelObj;
    private GameObject bloodSprayObj;
    private GameObject roadBloodObj;
    private MeshRenderer[] _meshRenderArray;
    private bool _isShow = true;
    private Transform _child1;
    private Transform _targetTransform;
    /// <summary>
    /// Distance from spawn to the raycast hit; zero means there is no pending end point, so Update
    /// skips the end check.
    /// </summary>
    private float _endDistance;
    private int _damagableItemLayer;
    private int _damagableWallLayer;
    private int _otherPlayerLayer;
    private int _myPlayerLayer;
    private int _roadLayer;
    protected RaycastHit rayBulletHit = new RaycastHit();
    private Vector3 _startPosition = Vector3.zero;
    private Vector3 _endPosition = Vector3.zero;
    /// <summary>
    /// Change in x per unit of forward travel, read from the point one unit along the ray. Update
    /// divides the x offset by it to estimate distance flown: a forward of (0.6, 0, 0.8) gives 0.6,
    /// so an x offset of 3 reads as 5 units.
    /// </summary>
    private float _distancePercent;
    private Transform _selfTransform;
    /// <summary>
    /// Lowercase fragments matched against the lowercased object name in Awake.
    /// </summary>
    private string[] _rayBulletArray = new string[]{ "submachinegun", "gatlin" };

    protected virtual void Awake()
    {
        // Layer indices are resolved by name once here, so later checks compare plain ints.
        _meshRenderArray = gameObject.GetComponentsInChildren<MeshRenderer>();
        _damagableItemLayer = LayerMask.NameToLayer("damagableItem");
        _damagableWallLayer = LayerMask.NameToLayer("damagableWall");
        _otherPlayerLayer = LayerMask.NameToLayer("otherPlayer");
        _myPlayerLayer = LayerMask.NameToLayer("myPlayer");
        _roadLayer = LayerMask.NameToLayer("Road");
        _selfTransform = transform;

        // A name containing any listed fragment forces ray travel; the loop stops at the first
        // match.
        string goName = gameObject.name.ToLower();
        for (int i = 0; i < _rayBulletArray.Length; i++)
        {
            if (goName.IndexOf(_rayBulletArray[i]) >= 0)
            {
                DisableRayBullet = false;
                MustRayBullet = true;
                break;
            }
        }
    }

    protected virtual void OnEnable()
    {
        // A positive speed with a zero or infinite lifetime gets enough time to cover 6 units
        // (speed 20 gives 0.3 s); speed 0 lives 0.3 s; a negative speed keeps the set lifetime.
        if (speed > 0)
        {
            if (float.IsInfinity(lifeTime) || lifeTime == 0.0f)
            {
                lifeTime = 6.0f / speed;
            }
        }
        else if (speed == 0f)
        {
            lifeTime = 0.3f;
        }
        timeCounter = lifeTime;

        // Rolls the bullet about its own forward axis by atan(-x/y) of the camera's local forward,
        // so the sprite faces the camera; 57.29578 converts radians to degrees, and forward itself
        // is unchanged. When x and y are both zero the angle is NaN and the roll is skipped.
        Vector3 localDirection = _selfTransform.InverseTransformDirection(Camera.mainCamera.transform.forward);
        float ang = 57.29578f * Mathf.Atan(-localDirection.x / localDirection.y);
        if (float.IsNaN(ang))
        {
            ang = 0;
        }
        Quaternion q = Quaternion.AngleAxis(ang, Vector3.forward);
        _selfTransform.rotation *= q;
        bulletInfo.direction = _selfTransform.forward;
        // Only the first child is billboarded in Update.
        if (_selfTransform.childCount > 0)
        {
            _child1 = _selfTransform.GetChild(0);
        }

        // Ray-travel state is reset on each enable, so a re-enabled bullet does not keep the
        // previous end point.
        _endDistance = 0;
        _targetTransform = null;
        _endPosition = Vector3.zero;
        _startPosition = _selfTransform.position;
        Ray ray = new Ray(_startPosition, _selfTransform.forward);
        Vector3 pos = ray.GetPoint(1.0f);
        _distancePercent = pos.x - _startPosition.x;

        // Single-bit masks for the two player layers, tested against damageObjectLayer.
        int layer = 1 << this._otherPlayerLayer;
        int playerMyLayer = 1 << this._myPlayerLayer;
        if ((layer & damageObjectLayer.value) > 0 || (playerMyLayer & damageObjectLayer.value) > 0)
        {
            DisableRayBullet = true;
        }

        // && binds tighter than ||, so MustRayBullet alone is enough; otherwise speed must reach
        // the ray threshold and ray travel must not be disabled. Ray bullets turn their collider
        // off, so only the precomputed hit and the zombie scan in Update report contacts.
        if (MustRayBullet || speed >= GameConstants.RayBulletMinSpeed && !DisableRayBullet)
        {
            if (collider != null)
            {
                collider.enabled = false;
            }
            if (rigidbody != null)
            {
                rigidbody.Sleep();
            }
            // When nothing is hit, _endDistance stays 0 and the bullet flies until its lifetime
            // ends while still scanning zombies.
            rayBulletHit = CommonFunction.GetBulletHit(_selfTransform.position, _selfTransform.forward, true);
            if (rayBulletHit.transform != null)
            {
                _endDistance = Vector3.Distance(rayBulletHit.point, _selfTransform.position);
                _endPosition = rayBulletHit.point;
                _targetTransform = rayBulletHit.transform;
            }
        }
        else if (collider != null)
        {
            collider.enabled = true;
        }
    }

    protected virtual void OnDisable()
    {
        // Restores the trail sprite's scale and hides it, so a reused bullet starts clean.
        if (lineSprite != null)
        {
            lineSprite.transform.localScale = new Vector3(1, 0.1f, 1);
            lineSprite.SetActive(false);
        }
        _startPosition = Vector3.zero;
        // Bullets not destroyed on hit are only deactivated; the others go back to the pool.
        if (!destroyOnHit)
        {
            gameObject.SetActive(false);
        }
        else
        {
            GamePool.despawn(gameObject);
        }
    }

    protected virtual void Update()
    {
        // Setting enabled to false runs OnDisable, which deactivates or despawns the object.
        if (timeCounter <= 0.0f)
        {
            enabled = false;
            return;
        }
        timeCounter -= Time.deltaTime;
        _selfTransform.position += _selfTransform.forward * Time.deltaTime * speed;

        // A disabled collider marks a ray bullet; progress is measured from the head object when
        // one is assigned.
        if (collider != null && !collider.enabled)
        {
            Vector3 bulletHeadPosition = _selfTransform.position;
            if (bulletHeadGo != null)
            {
                bulletHeadPosition = bulletHeadGo.transform.position;
            }
            // Distance is estimated from the x offset alone; see _distancePercent.
            float distance = Mathf.Abs((bulletHeadPosition.x - _startPosition.x) / this._distancePercent);
            // On reaching the end point the bullet snaps there and reports the hit once with its
            // normal; clearing _endDistance keeps the hit from repeating.
            if (_endDistance > 0 && distance >= _endDistance)
            {
                _selfTransform.position = _endPosition;
                if (rayBulletHit.transform != null)
                {
                    this.triggerEvent(rayBulletHit.collider, true, rayBulletHit.normal);
                }
                _endDistance = 0;
            }
            else
            {
                // Before the end point, any zombie within 0.5 by the simplified 2D distance is
                // hit, which can happen on several frames as the bullet passes. The list comes
                // from DamageManager's timer and is null until that timer first finds pending
                // damage.
                GameObject[] zombies = DamageManager.instance.zombiesArray();
                if (zombies != null && zombies.Length > 0)
                {
                    int len = zombies.Length;
                    for (int i = 0; i < len; i++)
                    {
                        GameObject zombieGo = zombies[i];
                        if (zombieGo == null)
                        {
                            continue;
                        }
                        Vector3 enemyPos = zombieGo.transform.position;
                        if (MathUtil.getSimple2DDistance(enemyPos, bulletHeadPosition) < 0.5f)
                        {
                            Debug.Log("find zombie:" + zombieGo.name);
                            this.triggerEvent(zombieGo.collider, true, rayBulletHit.normal);
                        }
                    }
                }
            }
        }

        if (billbroad && _child1 != null)
        {
            _child1.LookAt(Camera.mainCamera.transform);
        }
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        // Physics contacts carry no normal; a zero normal makes ShowSparkle find one by raycast.
        this.triggerEvent(other, true, Vector3.zero);
    }

    /// <summary>
    /// Returns at once for the shooter or an ignored layer. A non-penetrating bullet stops on any
    /// other hit. Damage layers, or the other-player layer when canKillPlayer is set, get blood
    /// (sparks for damagable items and walls) plus queued damage. Everything else gets upward
    /// sparks and, when destory is set, stops even a penetrating bullet.
    /// </summary>
    protected void triggerEvent(Collider other, bool destory, Vector3 normal)
    {
        if (other.gameObject == bulletInfo.shooter)
        {
            return;
        }

        // Turns the layer index into a single-bit mask so it can be tested against LayerMask
        // values.
        int tag = 1 << other.gameObject.layer;

        if ((tag & ignoreLayers.value) > 0)
        {
            return;
        }

        if (!canPenetrate && destory)
        {
            enabled = false;    //子弹发生碰撞后应该关闭，不应继续向前飞行
        }

        if ((damageObjectLayer.value & tag) > 0 || (canKillPlayer && other.gameObject.layer == this._otherPlayerLayer))
        {
            if (other.gameObject.layer != _damagableItemLayer
                && other.gameObject.layer != _damagableWallLayer)
            {
                ShowBloodSpray(other.gameObject);
            }
            else
            {
                ShowSparkle(other.gameObject, string.Empty, normal);
            }

			DamageManager.instance.applyDamage(other.gameObject, bulletInfo);
        }
        else
        {
            ShowSparkle(other.gameObject, string.Empty, Vector3.up);
            if (destory)
            {
                enabled = false;    //子弹发生碰撞后应该关闭，不应继续向前飞行
            }
        }
    }

    /// <summary>
    /// An empty type takes the effect name from the target's HitEffectType, falling back to
    /// HitType.None; the prefab is "ImpactEffect" plus that name. Road hits, or hits with no
    /// target, are moved onto the road surface.
    /// </summary>
    protected virtual void ShowSparkle(GameObject hurtGo, string type, Vector3 normal)
    {
		string effectType = HitType.None;
        Vector3 bulletPosition = _selfTransform.position;
        Vector3 bulletFoward = _selfTransform.forward;
        
        if (hurtGo == null || hurtGo.layer == _roadLayer) {
            bulletPosition = CommonFunction.getRoadPosition(bulletPosition);   
        }

        if (type == string.Empty)
        {
            if (hurtGo != null)
            {
                HitEffectType effect = hurtGo.GetComponent<HitEffectType>();
                if (effect != null)
                {
                    effectType = effect.type;
                }
            }
            if (effectType == string.Empty)
            {
				effectType = HitType.None;
            }
        }
        else
        {
            effectType = type;
        }

        // A zero normal is replaced by the normal of a raycast along forward, or by the reversed
        // forward when nothing is hit, so the effect faces back along the path.
        if (MathUtil.comparePosition(normal, Vector3.zero))
        {
            RaycastHit hit = CommonFunction.GetBulletHit(bulletPosition, bulletFoward);
            if (hit.transform != null)
            {
                normal = hit.normal;
            }
            else
            {
                normal = -bulletFoward;
            }
        }

        HitEffectManager.instance.addTask(HitManagerType.Sparkle, "ImpactEffect" + effectType, bulletPosition, Quaternion.LookRotation(normal));
    }
    protected virtual void ShowBloodSpray(GameObject hurtGo)
    {
        // Missing or inactive targets get no blood; the spray spawns at the bullet with no
        // rotation.
        if (hurtGo == null || !hurtGo.activeSelf)
        {
            return;
        }
        Vector3 bulletPosition = _selfTransform.position;
        HitEffectManager.instance.addTask(HitManagerType.Blood, "e_ZombieBlood", bulletPosition, Quaternion.Euler(Vector3.zero));
    }
}
