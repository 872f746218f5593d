/*
 * Runs one enemy's AI as a state machine made of ZombieAIState components. RegisterState stores
 * each script under its own ZombieState and disables it. SetState stops the active script, enables
 * the chosen one and starts it, passing along the latest hit direction. Entering a dying state
 * hides the health bar and tells the spawner about the kill half a second later. Awake places the
 * special animation clips on separate layers, so clips on higher layers override the ones below
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 怪物AI控制系统，负责怪物的状态转化及改变
/// </summary>
[RequireComponent(typeof(PlayerMovementMoter)), RequireComponent(typeof(Animation))]
public class ZombieAIStateController : MonoBehaviour
{
    /// <summary>
    /// 怪物的当前状态
    /// </summary>
    public ZombieState curState;
    public ZombieState defaultState;
    /// <summary>
    /// 声音播放控制器
    /// </summary>
    public SoundFXController soundFx;
    /// <summary>
    /// 所属的子弹
    /// </summary>
    public StomeBullet belongToStomeBullet;
    /// <summary>
    /// 攻击声音
    /// </summary>
    public AudioClip attackSound;
    /// <summary>
    /// 死亡声音
    /// </summary>
    public AudioClip dieSound;
    /// <summary>
    /// 受伤声音
    /// </summary>
    public AudioClip woundSound;
    /// <summary>
    /// 待机动画
    /// </summary>
    public AnimationClip idleAnim;
    /// <summary>
    /// 出生动画
    /// </summary>
    public AnimationClip birthAnim;
    /// <summary>
    /// 死亡动画
    /// </summary>
    public AnimationClip deadAnim;
    /// <summary>
    /// 奔跑动画
    /// </summary>
    public AnimationClip runAnim;
    /// <summary>
    /// 行走动画
    /// </summary>
    public AnimationClip walkAnim;
    /// <summary>
    /// 攻击动画
    /// </summary>
    public AnimationClip attackAnim;
    /// <summary>
    /// 后退动画
    /// </summary>
    public AnimationClip woundBackAnim;
    /// <summary>
    /// 前进动画
    /// </summary>
    public AnimationClip woundForwardAnim;
    /// <summary>
    /// 向后跌落动画
    /// </summary>
    public AnimationClip fallBackAnim;
    /// <summary>
    /// 向前跌落动画
    /// </summary>
    public AnimationClip fallForwardAnim;

    /// <summary>
    /// 运动控制器
    /// </summary>
    public PlayerMovementMoter motionController;

    /// <summary>
    /// 所有的怪物AI
    /// </summary>
    private Dictionary<ZombieState, ZombieAIState> states;
    /// <summary>
    /// 当前所处的AI
    /// </summary>
    private ZombieAIState activeStateScript;

    /// <summary>
    /// 从哪个方向攻击他，控制其方向
    /// </summary>
    [HideInInspector]
    public Vector3 damagerDirection = Vector3.zero;

    public ZombieState CurrentState
    {
        get
        {
            if (activeStateScript)
            {
                // Until SetState has run once, this reports defaultState without it being active.
                return activeStateScript.State;
            }
            else
            {
                return defaultState;
            }
        }
    }

    [HideInInspector]
    public ZombieSpawnManager spawner;

    void Awake()
    {
        this.motionController = GetComponent<PlayerMovementMoter>();
        InitAnimationState();
    }

    void Start()
    {
        // Turns the controller off when the state dictionary is empty.
        if (states.Count == 0)
            this.enabled = false;
        else
            return;
    }

    void OnDisable()
    {
        // Drops the link to its bullet whenever the controller is disabled.
        belongToStomeBullet = null;
    }

    /// <summary>
    /// 注册状态脚本，并初始化为不可用状态
    /// </summary>
    /// <param name="stateScript"></param>
    public void RegisterState(ZombieAIState stateScript)
    {
        if(states == null)
        {
            states = new Dictionary<ZombieState,ZombieAIState>();
        }
        // For a duplicate state the first script stays in the dictionary, but the later one is
        // still disabled and stopped below.
        if(!(states.ContainsKey(stateScript.State)))
        {
            states.Add(stateScript.State, stateScript);
        }
        
        stateScript.damagerDirection = damagerDirection;
        stateScript.enabled = false; 
        stateScript.StopState();
    }

    /// <summary>
    /// 修改AI状态，将对应状态设置为可用状态，其余设定位不可用状态
    /// </summary>
    /// <param name="state"></param>
    public ZombieAIState SetState(ZombieState state)
    {
        if(activeStateScript != null)
        {
            // Asking for the current state again calls SameStateStart only: no stop, no restart,
            // no lastState change and no second kill message.
            if (activeStateScript.State == state)
            {
                activeStateScript.SameStateStart();
                return activeStateScript;
            }
            // The outgoing script gets the latest hit direction before it stops.
            activeStateScript.damagerDirection = this.damagerDirection;
            activeStateScript.enabled = false;
            activeStateScript.StopState();
        }
        if(!states.ContainsKey(state))
        {
            // An unregistered state falls back to defaultState, which must itself be registered;
            // lastState is not recorded on this path.
            Debug.LogWarning(name + " No " + state + " script attached");
            activeStateScript = states[defaultState];
        }
        else
        {
            if(activeStateScript != null)
            {
                // The new script is told which state it came from.
                states[state].lastState = activeStateScript.State;
            }
            if (state == ZombieState.Dying || state == ZombieState.DieBlasting)
            {
                // Starts the delayed kill message once per entry into a dying state.
                StartCoroutine(SendDelayKilledInfo());
            }
            activeStateScript = states[state];
        }
        curState = activeStateScript.State;
        // The direction is set before enabling and StartState, so the new state can read it as it
        // starts.
        activeStateScript.damagerDirection = this.damagerDirection;
        activeStateScript.enabled = true;
        activeStateScript.StartState(false);
        return activeStateScript;
    }

    /// <summary>
    /// 判定是否拥有状态
    /// </summary>
    /// <param name="checkState"></param>
    /// <returns></returns>
    public bool HasState(ZombieState checkState)
    {
        bool overall = states.ContainsKey(checkState);
        return overall;
    }

    public void PlayZombieSound(AudioClip clip)
    {
        // A new sound is dropped while one is still playing, so sounds never overlap.
        if(!this.soundFx.IsPlaying)
            soundFx.PlayOneShot(clip, 0, false);
    }

    /// <summary>
    /// 等待动画播完后发送死亡消息
    /// </summary>
    /// <returns></returns>
    IEnumerator SendDelayKilledInfo()
    {
        // Hides the bar at once; the spawner hears of the kill after a 0.5 s wait.
        GetComponent<EnemyStatus>().ShowHealthBar = false;
        yield return new WaitForSeconds(0.5f);
        if (spawner != null)
        {
            // SendMessage calls OnZombieKilled on the spawner by name, passing this enemy.
            spawner.SendMessage("OnZombieKilled", this.gameObject);
        }
    }

    /// <summary>
    /// 设置动画层级
    /// 将不需要播放的动作设定为最大序列，保证动作叠加不同时播放
    /// </summary>
    private void InitAnimationState()
    {
        Animation animation = this.animation;
        // Stops any playing clip before the layers are assigned.
        animation.Stop();
        if (this.attackAnim)
            animation[this.attackAnim.name].layer = 1;
        if (this.woundBackAnim)
            animation[this.woundBackAnim.name].layer = 2;
        if (this.woundForwardAnim)
            animation[this.woundForwardAnim.name].layer = 3;
        if (this.fallBackAnim)
            animation[this.fallBackAnim.name].layer = 4;
        if (this.fallForwardAnim)
            animation[this.fallForwardAnim.name].layer = 5;
        if (this.birthAnim)
            animation[this.birthAnim.name].layer = 6;
        if (this.deadAnim)
            animation[this.deadAnim.name].layer = 7;
    }
}
