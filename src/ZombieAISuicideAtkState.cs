using UnityEngine;
using System.Collections;
using VelteLix;

/// <summary>
/// Runs a suicide charge. On enable it doubles the move speed, starts a countdown of maxTime
/// seconds and blinks between a red and a normal material, faster as time runs out. Each frame it
/// steers at the target and explodes within 1.4 units or when the countdown ends. If the target is
/// lost it switches back to wandering. Boom spawns a pooled explosion carrying the attack damage,
/// then starts this enemy's death and counts the kill.
/// </summary>
public class ZombieAISuicideAtkState : ZombieAIBaseAtkState
{
    /// <summary>
    /// 爆炸特效
    /// </summary>
    public GameObject explosionEffect;
    /// <summary>
    /// 伤害对象层级
    /// </summary>
    public LayerMask dmgLayer;
    /// <summary>
    /// 爆炸倒计时
    /// </summary>
    public float maxTime = 5f;
    /// <summary>
    /// 血红材料
    /// </summary>
    public Material redMaterial;
    /// <summary>
    /// 正常材料
    /// </summary>
    private Material normalMaterial;
    private bool isRed = false;

    protected override void Awake()
    {
        base.Awake();

        // The starting shared material is cached here and put back on disable.
        this.normalMaterial = this.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial;
    }

    protected override void OnEnable()
    {
        aiController.PlayZombieSound(aiController.attackSound);

        EnemyStatus status = this.GetComponent<EnemyStatus>();
        this.AtkRange = status.data.AtkRange;
        this.AtkDmg = status.AtkDmg;
        // Charging speed is twice the base speed; the setter also applies the current speed
        // multiplier.
        status.TargetSpeed = status.data.MSpeed * 2;
        // Uses the run clip when the mover is already faster than the zombie run threshold,
        // otherwise the walk clip.
        if (this.movementMoter != null && this.movementMoter.walkSpeed > GameConstants.zombieRunSpeed)
        {
            this.animation.Blend(aiController.runAnim.name, 1.0f, .1f);
        }
        else
        {
            this.animation.Blend(aiController.walkAnim.name, 1.0f, .1f);
        }

        this.timeCounter = maxTime;
        // Set true so the first blink applies the red material.
        isRed = true;
        StartCoroutine(ChangeColor());
    }

    protected override void OnDisable()
    {
        this.animation.Blend(aiController.runAnim.name, 0.0f, .1f);
        this.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial = normalMaterial;
    }

    protected override void OnStateDecision()
    {
        if(Controller.Target == null)
        {
            Controller.SetState(ZombieState.Wondering);
        }
    }

    protected override void Update()
    {
        timeCounter -= Time.deltaTime;
        OnStateDecision();
        if (Controller.Target != null)       //判定目标不为空
        {
            aiController.motionController.FaceDir = Controller.Target.toDir;
            aiController.motionController.MoveDir = this.transform.forward;

            // Within 1.4 units it explodes at once; the return stops the timer check below from
            // calling Boom a second time in this frame.
            if (Controller.Target.Distance < 1.4f)
            {
                Boom();
                return;
            }
        }
        if (timeCounter <= 0)
        {
            Boom();
        }
    }

    private void Boom()
    {
        GameObject gameObject = GamePool.spawn(explosionEffect, true);
        gameObject.transform.position = this.transform.position + new Vector3(0, 1.5f, 0);
        ExplosionDmg boomObj = gameObject.GetComponent<ExplosionDmg>();
        if(boomObj == null)
        {
            boomObj = gameObject.AddComponent<ExplosionDmg>();
        }
        // The damage info is tied to the target's GameObject while that target still exists,
        // otherwise to this enemy; playerDmgInfo always uses this enemy.
        if(Controller.Target != null && !Controller.Target.IsNull && Controller.Target.targetTransform)
        {
            boomObj.dmgInfo = new BuffDmgInfo(atkDmg, BuffTypes.HIT_BACK, Controller.Target.targetTransform.gameObject, DamageType.Other, 0);
        }
        else
        {
            boomObj.dmgInfo = new BuffDmgInfo(atkDmg, BuffTypes.HIT_BACK, this.gameObject, DamageType.Other, 0);
        }
        boomObj.playerDmgInfo = new BuffDmgInfo(atkDmg, BuffTypes.HIT_BACK, this.gameObject, DamageType.Other, 0);
        boomObj.dmgObjectLayer = dmgLayer;

        EnemyStatus status = this.GetComponent<EnemyStatus>();
        // StartDying(true) lets the death still pick the blasting variant according to
        // explosionRate.
        status.StartDying(true);
        StartCoroutine(Counter.OnKillMonster(status.data.MonsterID, DamageType.Other, status.Point));
    }

    private IEnumerator ChangeColor()
    {
        // Blinking ends once this state is disabled.
        while (this.enabled)
        {
            this.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial = this.isRed ? this.redMaterial : this.normalMaterial;
            this.isRed = !this.isRed;
            // Blinks speed up as time runs out: 5 s left gives 0.5, clamped to 0.4; 2 s gives 0.2;
            // 0.5 s gives 0.05, raised to 0.1.
            yield return new WaitForSeconds(Mathf.Clamp(timeCounter * 0.1f,0.1f,0.4f));
        }
    }
}
