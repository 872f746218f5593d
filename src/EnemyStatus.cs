/*
 * Keeps one enemy's combat numbers and applies damage to it. Level and the MonsterData values give
 * max health, attack, gold, points and experience, worked out through CsConst or inline formulas.
 * Bullet and buff damage lower currentHealth, flash the model, show a health bar and push the AI
 * into hit-back or chase states through EnemyController. Both damage methods return true once
 * health reaches zero and start no death themselves; StartDying does that, choosing between a
 * blasting death and a normal one. The health bar is borrowed from spawnManager, and a coroutine
 * refreshes it and hides it about one second after the last hit.
 */
using UnityEngine;
using System.Collections;
using System;
using VelteLix;

/// <summary>
/// 敌人状态数据，主要包含敌人基本信息及相关操作
/// </summary>
public class EnemyStatus : DamagableObject
{
    /// <summary>
    /// 怪物数据
    /// </summary>
    public MonsterData data;
    /// <summary>
    /// Stays at 100 until OnAlive resets it to MaxHP.
    /// </summary>
    [HideInInspector]
    public float currentHealth = 100;
    /// <summary>
    /// 专用刚体
    /// </summary>
    public Rigidbody rigidBody;
    /// <summary>
    /// 受击方向正确则能转换到受击状态
    /// </summary>
    public bool MustHitBack;
    /// <summary>
    /// 教学图标
    /// </summary>
    public Texture2D instructFrame;
    /// <summary>
    /// 怪物生成器
    /// </summary>
    [HideInInspector]
    public ZombieSpawnManager spawnManager;
    /// <summary>
    /// 死亡时发生爆炸的几率
    /// </summary>
    public float explosionRate = 0.5f;
    /// <summary>
    /// 怪物Ai状态机
    /// </summary>
    private ZombieAIStateController aiController;
    /// <summary>
    /// 头部位置点
    /// </summary>
    private Transform headTransform;
    /// <summary>
    /// 血条
    /// </summary>
    private HealthBar healthBar;
    /// <summary>
    /// 显示图标
    /// </summary>
    private bool showIcon;
    /// <summary>
    /// 是否显示血条
    /// </summary>
    private bool showHealthBar;
    /// <summary>
    /// 血条显示剩余时间
    /// </summary>
    private float showHealthBarTimeCount;
    /// <summary>
    /// 速度倍数
    /// </summary>
    private float speedPer = 1f;
    /// <summary>
    /// 目标速度
    /// </summary>
    private float targetSpeed;
    /// <summary>
    /// 未造成掉落算上的伤害
    /// </summary>
    private float dmgAccum;
    /// <summary>
    /// 受击伤害阈值
    /// </summary>
    private int onHitDmg;
    /// <summary>
    /// 怪物相对等级，默认为1
    /// </summary>
    private int level = 1;
    /// <summary>
    /// 怪物最大血量
    /// </summary>
    private int maxHp;
    /// <summary>
    /// 被击中的材料颜色控制类
    /// </summary>
    private HitFlash _hitFlash;
    /// <summary>
    /// 怪物ai控制器
    /// </summary>
    private EnemyController controller;

    /// <summary>
    /// Raised only through InvokeOnHurtEvent, with current and max health.
    /// </summary>
    public event OnHurtEvent OnHurt;
    /// <summary>
    /// Looked up lazily and cached; stays null when no EnemyController is attached, which is why
    /// callers check it.
    /// </summary>
    private EnemyController Controller
    {
        get
        {
            if (controller == null)
            {
                controller = this.GetComponent<EnemyController>();
            }
            return controller;
        }
    }
    public bool ShowHealthBar
    {
        get
        {
            return showHealthBar;
        }
        set
        {
            // A second show request only restarts the one-second countdown. A first one borrows a
            // bar anchored at the head point and starts the refresh coroutine; without a
            // spawnManager or a returned bar, nothing is shown.
            if (value)
            {
                //显示血条
                if (showHealthBar)
                {
                    //已经显示，重置显示时间
                    showHealthBarTimeCount = 0;
                    return;
                }
                if (spawnManager != null)
                {
                    healthBar = spawnManager.RequireHealthBar(headTransform);
                    if (healthBar != null)
                    {
                        showHealthBar = true;
                        showHealthBarTimeCount = 0;
                        StartCoroutine(WaitForHealthBarDisappear());
                    }
                }
            }
            else
            {
                //非显示血条
                if (!showHealthBar)
                {
                    return;
                }
                // Clearing the flag first also ends the WaitForHealthBarDisappear loop on its next
                // tick.
                showHealthBar = false;
                spawnManager.ReleaseHealthBar(headTransform);
            }
        }
    }
    /// <summary>
    /// 显示或者是隐藏状态图标
    /// </summary>
    public bool ShowIcon
    {
        get
        {
            return showIcon;
        }
        set
        {
            if (value)
            {
                //显示
                if (!showIcon)
                {
                    // The icon is shown only for a living enemy; its sprite name is built from the
                    // model ID.
                    if (alive)
                    {
                        showIcon = true;
                        GameData.battleSceneNGUI.AddInstructor(headTransform, "bg_Zombie_instructions_" + data.ModelID);
                    }
                }
            }
            else
            {
                //不显示
                if (showIcon)
                {
                    showIcon = false;
                    GameData.battleSceneNGUI.RemoveInstructor(headTransform);
                }
            }
        }
    }
    public int AtkDmg
    {
        get
        {
            // Worked out fresh on every read, so a level change takes effect at once.
            return CsConst.CalculateZombieAtkDmg(data.Atk, this.Level);
        }
    }
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
            // Max health is recomputed as soon as the level changes; MaxHP below also computes it
            // lazily, using 0 as "not yet computed".
            maxHp = CsConst.CalculateZombieHealth(data.HP, this.Level, 0.8f);
        }
    }
    public int MaxHP
    {
        get
        {
            if (maxHp == 0)
            {
                maxHp = CsConst.CalculateZombieHealth(data.HP, this.Level, 0.8f);
            }
            return maxHp;
        }
    }
    public int DropGold
    {
        get
        {
            // A quadratic in level times the base gold; for level 1 and Gold 100 it gives (0.003 -
            // 0.039 + 1.174) * 100 = 113.8, truncated to 113. Level 10 gives 108.
            return (int)((0.003f * level * level - 0.039f * level + 1.174f) * data.Gold);
        }
    }
    public float SpeedPer
    {
        get
        {
            return speedPer;
        }
        set
        {
            speedPer = value;
            // SpeedPer and TargetSpeed both write their product to the mover, so they may be set
            // in either order.
            GetComponent<PlayerMovementMoter>().WalkSpeed = targetSpeed * speedPer;
        }
    }
    public float TargetSpeed
    {
        get
        {
            return targetSpeed;
        }
        set
        {
            GetComponent<PlayerMovementMoter>().WalkSpeed = value * speedPer;
            targetSpeed = value;
        }
    }
    public float RunSpeed
    {
        get
        {
            return targetSpeed * speedPer;
        }
    }
    public int Point
    {
        get
        {
            // For Point 100 at level 1: 0.15^1.8 is about 0.033, giving 4.3, truncated to 4. At
            // level 10: 1.5^1.8 is about 2.07, giving 208.
            return (int)(data.Point * Mathf.Pow(level * 0.15f, 1.8f) + 1);
        }
    }
    public int Exp
    {
        get
        {
            // For Exp 100 at level 1: 0.001 + 0.078 + 0.772 = 0.851, and 85.1 + 1 truncates to 86.
            return (int)(data.Exp * (0.001f * this.Level * this.Level + 0.078f * this.Level + 0.772) + 1);
        }
    }

    void Awake()
    {
        // The "Header" child anchors both the health bar and the instruction icon.
        headTransform = transform.FindChild("Header");
        aiController = this.GetComponent<ZombieAIStateController>();
        _hitFlash = base.gameObject.GetComponent<HitFlash>();
        // Adds a HitFlash when none exists, so the damage paths can always flash the model.
        if (_hitFlash == null)
        {
            _hitFlash = base.gameObject.AddComponent<HitFlash>();
        }
        rigidBody = transform.GetComponent<Rigidbody>();
    }

    #region 计算伤害
    public float CalculateActualDamage(float dmg)
    {
        // Defence is a percentage cut: dmg 50 with Def 20 gives 50 * 80 * 0.01 = 40. The result
        // never drops below 1, even when Def is 100 or more.
        float damage = dmg * (100 - data.Def) * 0.01f;
        if (damage < 1)
        {
            damage = 1;
        }
        return damage;
    }

    public bool ApplyBulletDamage(float dmg, Vector3 bulletDir, bool boom = false)
    {
        // The shown number is capped at the remaining health: 30 health hit for 50 shows 30.
        float realDmg = currentHealth > dmg ? dmg : currentHealth;
        currentHealth -= dmg;
        dmgAccum += dmg > currentHealth ? currentHealth : dmg;
        ShowHPNumber(realDmg);
        if (Controller != null)
        {
            Controller.damagerDirection = bulletDir;
        }
        bool tag = false;
        // Hit-back needs both the MustHitBack flag and a registered HitBack state. The boom flag
        // is handed to the hit state when the controller returns one.
        if (MustHitBack && aiController.HasState(ZombieState.HitBack))
        {
            aiController.PlayZombieSound(aiController.woundSound);
            if (Controller != null)
            {
                ZombieAIOnHitState hitInfo = (ZombieAIOnHitState)(Controller.SetState(ZombieState.HitBack));
                if (hitInfo != null)
                {
                    hitInfo.boom = boom;
                }
            }
            //设置伤害到0
            dmgAccum = 0;
            tag = true;
        }

        // The killing hit skips the flash, the health bar and any state change, and only returns
        // true.
        if (currentHealth > 0)
        {
            if (_hitFlash != null)
            {
                //此处设置长一点为了防止重复闪动时 恢复提前
                _hitFlash.delayTime = 0.8f;
                // Enabling starts a new flash; an already running one is refreshed instead.
                if (_hitFlash.enabled == false)
                {
                    _hitFlash.enabled = true;
                }
                else
                {
                    _hitFlash.refresh();
                }
            }
            this.ShowHealthBar = true;
            //攻击让怪物开始追击,不再游荡
            if (aiController.CurrentState == ZombieState.Wondering)
            {
                // Being hit makes a wandering enemy start chasing.
                if (Controller != null)
                {
                    Controller.SetState(ZombieState.Chasing);
                }
            }
        }
        else
        {
            return true;
        }

        return false;
    }

    public bool ApplyBuffDamage(float dmg, int buffID, bool boom = false)
    {
        float realDmg = currentHealth > dmg ? dmg : currentHealth;
        currentHealth -= dmg;
        ShowHPNumber(realDmg);
        bool tag = false;

        if (currentHealth > 0)
        {
            this.ShowHealthBar = true;
            
            // Unlike bullets, buff hits ignore MustHitBack, leave dmgAccum alone, and only knock
            // back when the AI is not in the Alive state.
            switch (buffID)
            {
                case BuffTypes.HIT_BACK:
                    //火焰附着伤害
                    if (aiController.CurrentState != ZombieState.Alive && aiController.HasState(ZombieState.HitBack))
                    {
                        if (Controller != null)
                        {
                            ZombieAIOnHitState hitInfo = (ZombieAIOnHitState)(Controller.SetState(ZombieState.HitBack));
                            if (hitInfo != null)
                            {
                                hitInfo.boom = boom;
                            }
                        }
                        tag = true;
                    }
                    break;
                case BuffTypes.BURN:
                    //燃烧效果存在
                    this.GetComponent<ZombieBuffManager>().AddBuff(ZombieBuff.Burning);
                    break;
                default:
                    break;
            }
            if (_hitFlash != null)
            {
                //此处设置长一点为了防止重复闪动时 恢复提前
                _hitFlash.delayTime = 0.8f;
                if (_hitFlash.enabled == false)
                {
                    _hitFlash.enabled = true;
                }
                else
                {
                    _hitFlash.refresh();
                }
            }
        }
        else
        {
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// 生成伤害数字
    /// </summary>
    /// <param name="dmg"></param>
    private void ShowHPNumber(float dmg)
    {
        // Only a killing hit spawns the effect, with a 90% chance: random values up to 0.9 show
        // it, and above that nothing appears.
        if (currentHealth <= 0)
        {
            float probability = MathUtil.random(0f, 1f);
            if (probability <= 0.9f)
            {
                int num = (int)dmg;
                string text = "D";
                Vector3 pos = CommonFunction.getRoadPosition(this.transform.position);
                // Raised 1.5 above the road point below the enemy.
                pos.y += 1.5f;
                GameUtil.playNumberEffect(text, pos, null, false, 1.5f);
            }
        }
    }

    /// <summary>
    /// 设置事件，让Boss血条显示
    /// </summary>
    public void InvokeOnHurtEvent()
    {
        if (OnHurt != null)
        {
            // Checked for null, since no handler may be attached.
            OnHurt(this.gameObject, this.currentHealth, this.MaxHP);
        }
    }

    /// <summary>
    /// 触发死亡前的动作
    /// </summary>
    public void StartDying(bool canBlast = true)
    {
        // alive is cleared first, so ShowIcon cannot show the icon again during death.
        alive = false;
        ShowIcon = false;
        this.GetComponent<ZombieBuffManager>().RemoveAll();
        CommonFunction.ZombieDie(this);
        // Random.value lies in 0..1, so with explosionRate 0.5 about half of deaths blast, and
        // with 0 none do. When canBlast is false the death is always a plain Dying.
        if(canBlast && UnityEngine.Random.value > 1 - explosionRate)
        {
            if (Controller != null)
            {
                Controller.SetState(ZombieState.DieBlasting);
            }
        }
        else
        {
            if (Controller != null)
            {
                Controller.SetState(ZombieState.Dying);
            }
        }
    }

    public void OnAlive()
    {
        alive = true;
        // The hit threshold is a share of max health: MaxHP 200 with OnHitDmgPer 0.1 gives 20.
        onHitDmg = (int)(this.MaxHP * data.OnHitDmgPer);
        currentHealth = this.MaxHP;
    }

    /// <summary>
    /// 等待血条消失
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitForHealthBarDisappear()
    {
        while (showHealthBar)
        {
            // Counts in steps of 0.04 s, so the bar hides after about 25 ticks of 0.04 s, roughly
            // one second, unless a new hit resets the count to 0.
            showHealthBarTimeCount += 0.04f;
            if (healthBar != null)
            {
                healthBar.SetHealth(currentHealth / MaxHP);
            }
            //约1秒后隐藏血条
            if (showHealthBarTimeCount > 1f)
            {
                // Going through the property hands the bar back to spawnManager and ends the loop.
                ShowHealthBar = false;
            }
            yield return new WaitForSeconds(0.04f);
        }
        showHealthBarTimeCount = 0;
    }
}
