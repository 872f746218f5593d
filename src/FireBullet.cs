/*
 * Bullet subclass whose overrides only call the base methods, so it behaves like Bullet under a
 * separate component type.
 */
using VelteLix;

public class FireBullet : Bullet
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnTriggerEnter(UnityEngine.Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
