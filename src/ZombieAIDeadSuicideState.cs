/*
 * Runs a zombie's self-destruct death. On enable it zeroes health, freezes physics and motion, and
 * spawns an explosion visual at the nearest road point. It then hides the meshes, clears buffs,
 * spawns a damaging effect that carries the zombie's Atk, and sinks the body two units. Each frame
 * it waits until the explosion animation stops or 1.567 s pass, then asks the controller for
 * UnderGround. Disabling the state despawns the explosion object back to the pool.
 */
using UnityEngine;
using VelteLix;

public class ZombieAIDeadSuicideState : ZombieAIState 
{
	public GameObject explosionPrefab;
    public GameObject explosionEffect;
    public LayerMask dmgLayer;
    private GameObject explosion;
    private GameObject effect;
    private float atkDmg;
    private float timeStamp;

    private SkinnedMeshRenderer[] _renders;

    ObjectTemp _expObjectTemp = null;

	void Awake ()
	{
		Init(ZombieState.Dying);
        _renders = GetComponentsInChildren<SkinnedMeshRenderer>();
	}
	
	void OnEnable()
	{
        timeStamp = Time.time;
        EnemyStatus status = GetComponent<EnemyStatus>();
        status.currentHealth = 0;
        atkDmg = status.data.Atk;

        rigidbody.isKinematic = true;
        collider.enabled = false;
        aiController.motionController.enabled = false;
        aiController.motionController.WalkSpeed = 0f;
        animation.Stop();

        //爆炸点必须是路上
        Vector3 expPos = gameObject.transform.position;
        expPos = CommonFunction.getRoadPosition(expPos);
        // A road position equal to Vector3.zero counts as no road found, so the zombie's own
        // position is used instead. Both paths lift the point 0.5 units.
        if (!MathUtil.comparePosition(expPos, Vector3.zero))
        {
            expPos.y += 0.5f;
        }
        else 
        {
            expPos = gameObject.transform.position;
            expPos.y += 0.5f;
        }

        // The yaw is a random whole number from 0 to 359 degrees, applied on top of the fixed -90
        // tilt on X.
        Quaternion q = Quaternion.Euler(-90f, Random.Range(0, 360), 0f);
        explosion = GamePool.spawn(explosionPrefab, expPos, q, true);
        _expObjectTemp = explosion.GetComponent<ObjectTemp>();

        int l = _renders.Length;
        for (int i = 0; i < l; ++i)
        {
            SkinnedMeshRenderer ren = _renders[i];
            if (ren == null){continue;}
            ren.enabled = false;
        }

        //没死就清了buff
        if (buffManager != null)
        {
            buffManager.RemoveAll();
        }

        //产生爆炸伤害
        GameObject effectObj = GamePool.spawn(explosionEffect, true);
        effectObj.transform.position = transform.position + new Vector3(0, 1.5f, 0);
        ExplosionDmg dmgCtrl = effectObj.GetComponent<ExplosionDmg>();
        if (dmgCtrl == null)
        {
            dmgCtrl = effectObj.AddComponent<ExplosionDmg>();
        }
        // The effect carries the zombie's Atk as damage together with a hit-back buff. Only
        // objects in dmgLayer are targeted.
        dmgCtrl.dmgInfo = new BuffDmgInfo(atkDmg, BuffTypes.HIT_BACK, gameObject, DamageType.Other, 0f);
        dmgCtrl.dmgObjectLayer = dmgLayer;

        // 机关触发条件
        Controller.OnDeadDrop();

        //把AI放到地面下
        transform.position += new Vector3(0f, -2f, 0f);
	}

    private void OnDisable()
    {
        VelteLix.GamePool.despawn(explosion);
    }

    private void Update() 
    {
        OnStateDecision();
    }

    protected override void OnStateDecision() 
    {
        // Either condition ends the state, so the timer caps the wait even while the explosion
        // animation keeps playing.
        if (!explosion.animation.isPlaying || Time.time - timeStamp > 1.567f)
        {
            if (Controller != null)
            {
                Controller.SetState(ZombieState.UnderGround);
            }
        }
    }
}
