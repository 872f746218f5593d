/*
 * Gives enemy AI controllers a common base: it holds the current attack target, the direction of
 * the last hit and a drifting wander direction. Most damage, buff, network and state hooks are
 * empty virtual methods, left for a derived controller to fill in. SetState only adds or removes
 * this enemy from its SceneTalkID component and returns null, so callers must null-check its
 * result. RandomFaceDir keeps its wander point between calls, so each new direction is a small
 * random turn from the last one.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 敌人控制器，为Ai的简单控制类
/// </summary>
public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// 巡逻半径（随机漫步目标点距离怪物的距离）
    /// </summary>
    private static readonly float wanderDistance = 120f;
    /// <summary>
    /// 巡逻随机半径
    /// </summary>
    private static readonly float wanderRadium = 5f;
    /// <summary>
    /// 当前攻击目标
    /// </summary>
    protected AvaliableTarget target;
    public AvaliableTarget Target
    {
        get
        {
            // Drops a target whose transform has been destroyed, so callers see null rather than a
            // target pointing at nothing.
            if (target != null && target.targetTransform == null)
            {
                this.target = null;
            }
            return target;
        }
        set
        {
            this.target = value;
        }
    }
    /// <summary>
    /// Offset on the wander circle; it is kept between RandomFaceDir calls so the direction drifts
    /// smoothly instead of jumping.
    /// </summary>
    private Vector2 wanderTarget = new Vector2(1.0f, 0.0f);
    private Vector3 _damagerDirection = Vector3.zero;
    public Vector3 damagerDirection
    {
        get
        {
            return _damagerDirection;
        }
        set
        {
            _damagerDirection = value;
        }
    }

    /// <summary>
    /// 更新目标转向方向与目标的距离
    /// </summary>
    protected void UpdateTarget()
    {
        // Goes through the Target property, so a destroyed target is cleared before UpdateValue
        // could touch it.
        if (this.Target != null)
        {
            this.Target.UpdateValue();
        }
    }

    /// <summary>
    /// Empty here; a derived controller overrides these hooks to react to hits, buffs, drops and
    /// network messages.
    /// </summary>
    public virtual void ApplyDamage(BulletInfo bullet)
    {

    }

    public virtual void ApplyDamage(BuffDmgInfo dmgInfo)
    {

    }

    public virtual void OnDeadDrop()
    {
    }

    public virtual void AddBuff(ZombieBuff buffType, float buffValue)
    {
        
    }

    public virtual void SetWonderDir()
    {

    }

    #region 网络接口
    public virtual void OnNetBulletHurt(float dmg, int effect, Vector3 dir, GameObject applier)
    {
    }

    public virtual void OnNetBuffHurt(float dmg, int buff, int duration, GameObject applier)
    {
    }

    public virtual void OnNetSetState(ZombieState state)
    {
    }

    public virtual void OnNetSetTarget(bool isDecoy, GameObject target)
    {
    }

    public virtual void OnNetAddBuff(ZombieBuff buffType, float buffValue)
    {
    }

    public virtual void OnNetSetWondeDir(Vector3 faceDir)
    {
    }
    #endregion

    /// <summary>
    /// 修改怪物状态
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public virtual ZombieAIState SetState(ZombieState state)
    {
        // A dying enemy leaves the SceneTalkID roles and a revived one rejoins them; other states
        // leave the roles alone.
        SceneTalkID sceneTalkID = this.GetComponent<SceneTalkID>();
        if(state == ZombieState.Dying || state == ZombieState.DieBlasting)
        {
            if (sceneTalkID != null)
            {
                sceneTalkID.removeRole();
            }
        }
        else if(state == ZombieState.Alive)
        {
            if (sceneTalkID != null)
            {
                sceneTalkID.addRole();
            }
        }
        // The base controller has no state scripts, so EnemyStatus casts this result and
        // null-checks it.
        return null;
    }

    /// <summary>
    /// 判定是否拥有状态
    /// </summary>
    /// <param name="checkState"></param>
    /// <returns></returns>
    public virtual bool HasState(ZombieState checkState)
    {
        return false;
    }

    #region 随机方向
    /// <summary>
    /// 随机方向
    /// </summary>
    /// <returns></returns>
    public Vector3 RandomFaceDir()
    {
        // Jitters the point, then pins it back to radius 5; e.g. (1,0) plus a jitter, normalized
        // and scaled, gives about (5,0), and adding (120,0) gives (125,0).
        wanderTarget += UnityEngine.Random.insideUnitCircle;
        wanderTarget.Normalize();
        wanderTarget = wanderTarget.normalized * wanderRadium;
        Vector2 targetLocal = wanderTarget + new Vector2(wanderDistance, 0);
        // Swaps the axes, so the 2D x becomes local forward (z) and the 2D y becomes local right
        // (x). The result is an unnormalized world direction about 115 to 125 long.
        Vector3 targetWorld = this.transform.TransformDirection(targetLocal.y, 0, targetLocal.x);
        return targetWorld;
    }
    #endregion
}
