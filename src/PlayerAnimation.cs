/*
 * Drives a character's legacy Animation component through a small state machine. PlayerAnimation
 * sets up clip layers and blending in Awake, measures planar speed and heading on each physics
 * step, and updates whichever state is current in LateUpdate. While the character is alive,
 * AliveAnimStateMachine updates MoveAnimState and then ShootAnimState each frame. The move state
 * blends idle, run, rest and directional move clips, and it reads the shoot state's Active flag to
 * choose between plain run and a directional clip under the shooting upper body. The shoot state
 * runs the fire and reload cycle and signals the Weapon at its start and stop points. OnStartDying
 * and OnAlive swap between the alive machine and DieAnimState, always calling exit before enter.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// Lower-body and idle logic of the alive state. idleWeight carries the smoothed idle blend from
/// one frame to the next, and bestAnimation remembers the directional clip chosen on the previous
/// frame.
/// </summary>
public class MoveAnimState : AnimStateBase
{
    private float idleWeight;
    private float restTime;
    private MoveAnimation bestAnimation;
	
	/// <summary>
	/// Speed band for the idle/run blend. At or below 0.5 the idle target is full, at or above 2
	/// the run target is full, and at 1.25 each gets half.
	/// </summary>
	private float minWalkSpeed = 0.5f;
	private float maxIdleSpeed = 2f;
	
    public MoveAnimState(PlayerAnimation playerAnim)
        : base(playerAnim, StateName.Move)
    {
    }

    /// <summary>
    /// Enables each directional move clip that exists in the Animation component, plus run at zero
    /// weight and idle at full weight, so the state starts from a standing idle.
    /// </summary>
    public override void OnEnterState()
    {
        idleWeight = 0;
        bestAnimation = null;
        MoveAnimation moveAnimation = null;
        for (int i = 0, count = animController.moveAnimations.Length; i < count; i++)
        {
            moveAnimation = animController.moveAnimations[i];
            if (moveAnimation == null)
            {
                continue;
            }
            if (animController.animation[moveAnimation.clip.name] == null)
            {
                continue;
            }
            animController.animation[moveAnimation.clip.name].enabled = true;
        }
        animController.animation[animController.run.name].enabled = true;
        animController.animation[animController.run.name].weight = 0;
        animController.animation[animController.idle.name].enabled = true;
        animController.animation[animController.idle.name].weight = 1;
    }

    public override void StateUpdate()
    {
        // A shot in progress cancels any rest fidget at once.
        if (((ShootAnimState)superState.GetState(StateName.Shoot)).Active)
        {
            animController.animation.Stop(animController.rest.name);
        }
        // Eases the run share (1 - idleWeight) 10% of the way toward its target on each update.
        // Example: standing at idleWeight 1 and then moving at speed 2 gives a target of 1, so
        // idleWeight becomes 0.9, then 0.81 on the next update.
        idleWeight = 1f - Mathf.Lerp(1 - idleWeight, Mathf.InverseLerp(minWalkSpeed, maxIdleSpeed, animController.speed), 0.1f);
        animController.animation[animController.idle.name].weight = idleWeight;
        if (animController.speed > 0)
        {
            // Any movement resets the rest countdown.
            restTime = 0;
            // In the legacy Animation component higher layers take weight first. While moving,
            // shoot and reload sit below the move clips on layer 3, and those clips are limited to
            // the leg bones when the bones are assigned.
            animController.animation[animController.shoot.name].layer = 1;
            animController.animation[animController.reload.name].layer = 2;
            ShootAnimState shootState = (ShootAnimState)superState.GetState(StateName.Shoot);
            // Plain run is used when not shooting, or when this character has no
            // shoot-while-moving clips; in that second case an active shot is ended here.
            if (!shootState.Active || !animController.isHaveShootMove)
            {
                if (shootState.Active)
                {
                    // Stops the weapon's firing and clears shoot, so the shoot state's start
                    // branch can begin a fresh shot later.
                    shootState.OnExitState();
                    shootState.shoot = false;
                }
                AnimationState run = animController.animation[animController.run.name];
                run.weight = 1 - idleWeight;
                // Fades out a rest fidget over 0.2 s once the character moves.
                if (animController.animation[animController.rest.name].weight > 0)
                {
                    animController.animation.Blend(animController.rest.name, 0, 0.2f);
                }
            }
            else
            {
                // Run is silenced so the directional clip drives the legs.
                animController.animation[animController.run.name].weight = 0;
                float bestDistance = Mathf.Infinity;
                MoveAnimation moveAnimation = null;
                for (int i = 0, count = animController.moveAnimations.Length; i < count; i++)
                {
                    moveAnimation = animController.moveAnimations[i];
                    if (moveAnimation == null)
                    {
                        continue;
                    }
                    // Scores each clip by its heading gap in degrees plus its speed gap, and
                    // discounts last frame's clip by 10% so near-ties do not flicker. Example:
                    // moving at angle 10 and speed 2.5 scores a clip authored at angle 0 and speed
                    // 3 as 10.5, or as 9.45 if it was already the best.
                    float angleDistance = Mathf.Abs(Mathf.DeltaAngle(animController.angle, moveAnimation.angle));
                    float speedDistance = Mathf.Abs(animController.speed - moveAnimation.speed);
                    float candidateDistance = angleDistance + speedDistance;
                    if (moveAnimation == bestAnimation)
                    {
                        candidateDistance *= 0.9f;
                    }
                    if (candidateDistance < bestDistance)
                    {
                        bestAnimation = moveAnimation;
                        bestDistance = candidateDistance;
                    }
                }
                // A 0.05 s cross-fade keeps switches between directional clips short.
                animController.animation.CrossFade(bestAnimation.clip.name, 0.05f);
                // Playback rate is actual speed over the clip's authored speed, taken as the
                // magnitude of its velocity. Example: speed 3 against a
                // clip velocity of (0,0,1.5) plays at 2x.
                animController.animation[bestAnimation.clip.name].speed = animController.speed / bestAnimation.velocity.magnitude;
            }
        }
        else
        {
            // Standing still lifts shoot and reload to layers 11 and 12, above idle, run and rest
            // on layers 6 to 8, so they take weight first.
            animController.animation[animController.shoot.name].layer = 11;
            animController.animation[animController.reload.name].layer = 12;
            animController.animation.Blend(animController.run.name, 0, 0.1f);
            // The last directional clip is stopped and zeroed so it does not bleed into the idle
            // pose.
            if (bestAnimation != null)
            {
                animController.animation.Stop(bestAnimation.clip.name);
                animController.animation[bestAnimation.clip.name].weight = 0;
            }
			// Shooting while standing forces full idle and pauses the rest countdown.
			if(((ShootAnimState)superState.GetState(StateName.Shoot)).Active)
            {
				idleWeight = 1;
            }
            else
            {
                restTime += Time.deltaTime;
            }
            bestAnimation = null;
        }
        // Rest fidget trigger: restTime is compared with MathUtil.random, called with bounds of
        // two and ten rest-clip lengths and drawn again on every update. The timer resets once the
        // clip is blended in.
        float restLength = animController.rest.length;
        if (restTime > MathUtil.random(restLength * 2, restLength * 10))
        {
            animController.animation.Blend(animController.rest.name, 1);
            restTime = 0;
        }
    }

    /// <summary>
    /// Zeroes the directional clips and run, and disables idle while leaving its weight at 1.
    /// </summary>
    public override void OnExitState()
    {
        MoveAnimation moveAnimation = null;
        for (int i = 0, count = animController.moveAnimations.Length; i < count; i++)
        {
            moveAnimation = animController.moveAnimations[i];
            if (moveAnimation == null)
            {
                continue;
            }
            if (animController.animation[moveAnimation.clip.name] == null)
            {
                continue;
            }
            animController.animation[moveAnimation.clip.name].enabled = true;
            animController.animation[moveAnimation.clip.name].weight = 0;
        }

        animController.animation[animController.run.name].enabled = true;
        animController.animation[animController.run.name].weight = 0;
        animController.animation[animController.idle.name].enabled = false;
        animController.animation[animController.idle.name].weight = 1;
    }
}

/// <summary>
/// Upper-body fire and reload cycle. active tells the move state that a shot or reload owns the
/// upper body, and shoot marks a started shot. needReload is a request queued by OnNeedReload and
/// acted on only between shots. reloading holds while the reload clip plays.
/// </summary>
public class ShootAnimState : AnimStateBase
{
    public bool active;
    public bool reloading;
    public bool needReload;
    public bool shoot;
    public ShootAnimState(PlayerAnimation playerAnim)
        : base(playerAnim, StateName.Shoot)
    {

    }

    public bool Active
    {
        get
        {
            return active;
        }
    }
    /// <summary>
    /// Resets the cycle. A reload cut short by re-entry is still reported to the weapon as
    /// complete, so the weapon is not left mid-reload.
    /// </summary>
    public override void OnEnterState()
    {
        active = false;
        if (reloading)
        {
            reloading = false;
            animController.weapon.OnReloadComplete();
        }
        needReload = false;
        shoot = false;
        animController.animation[animController.shoot.name].enabled = true;
        animController.animation[animController.reload.name].enabled = true;
        animController.animation[animController.shoot.name].weight = 0;
        animController.animation[animController.reload.name].weight = 0;
    }

    public override void StateUpdate()
    {
        if (reloading)
        {
            // Reload progress runs from 0 to 1 over the clip minus its last 0.2 s. Example: a 2.2
            // s reload clip at time 1.0 reports 0.5.
            animController.ReloadTime = (animController.animation[animController.reload.name].time / (animController.reload.length - 0.2f));
            // The reload finishes at that point only if the aim stick is released.
            if (!animController.rightJoystickActive && animController.animation[animController.reload.name].time > animController.reload.length - 0.2f)
            {
                reloading = false;
                animController.weapon.OnReloadComplete();
                animController.animation.Blend(animController.reload.name, 0, 0.3f);
                active = false;
            }
            if (!animController.animation[animController.reload.name].enabled)//break reload
            {
                // Even when the clip stops on its own the reload counts as complete. active stays
                // set while aiming, so the next shot can follow without a gap.
                reloading = false;
                animController.weapon.OnReloadComplete();
                if (!animController.rightJoystickActive)
                {
                    active = false;
                }
            }
        }
        else
        {
            // 朝向误差
            if (!shoot && !needReload && animController.rightJoystickActive &&
                Vector3.Dot(animController.transform.forward, animController.GetComponent<PlayerMovementMoter>().FaceDir) > 0.98f)
            {
                // A shot starts only when none is running, no reload is queued, the aim stick is
                // held and the body faces within about 11.5 degrees of FaceDir (dot product above
                // 0.98). The shoot clip restarts from time 0 and the rest of the update is
                // skipped.
                shoot = true;
                active = true;
                animController.weapon.OnStartShooting();
                animController.animation[animController.shoot.name].time = 0;
                animController.animation.Blend(animController.shoot.name, 1, 0.1f);
                return;
            }
            if (animController.shoot.wrapMode == WrapMode.Once)//single burst
            {
                // A single-burst shot ends once the stick is released within the last 0.2 s of the
                // clip.
                if (!animController.rightJoystickActive && shoot && animController.animation[animController.shoot.name].time > animController.shoot.length - 0.2f)
                {
                    active = false;
                    shoot = false;
                    animController.animation.Blend(animController.shoot.name, 0, 0.2f);
                }
                // A Once clip disables itself at its end. At that point a queued reload starts, a
                // released stick ends the cycle, or a held stick fires the next burst.
                if (!animController.animation[animController.shoot.name].enabled)
                {
                    if (needReload)
                    {
                        reloading = true;
                        needReload = false;
                        shoot = false;
                        animController.animation.Blend(animController.reload.name, 1, 0.1f);
                    }
                    else if (!animController.rightJoystickActive)
                    {
                        active = false;
                        shoot = false;
                    }
                    else if (shoot)
                    {
                        animController.weapon.OnStartShooting();
                        animController.animation.Play(animController.shoot.name);
                    }
                }
            }
            else
            {
                // For a looping shoot clip, a queued reload interrupts firing at once, fading
                // shoot out and reload in over 0.1 s.
                if (needReload)
                {
                    reloading = true;
                    needReload = false;
                    animController.animation.Blend(animController.reload.name, 1, 0.1f);
                    animController.animation.Blend(animController.shoot.name, 0, 0.1f);
                    animController.weapon.OnStopShooting();
                    shoot = false;
                }
                else if (shoot && !animController.rightJoystickActive && animController.animation[animController.shoot.name].time > animController.shoot.length - 0.2f)
                {
                    // A looping shot ends only after the stick is released, and only within the
                    // last 0.2 s of a cycle.
                    shoot = false;
                    active = false;
                    animController.animation.Blend(animController.shoot.name, 0, 0.1f);
                    animController.weapon.OnStopShooting();
                }
            }
        }
    }

    public override void OnExitState()
    {
        active = false;
        animController.animation[animController.shoot.name].weight = 0;
        animController.animation[animController.reload.name].weight = 0;
        animController.weapon.OnStopShooting();
    }

    /// <summary>
    /// Only queues the reload; StateUpdate starts it at the next point the fire cycle allows.
    /// </summary>
    public void OnNeedReload()
    {
        needReload = true;
    }
}

/// <summary>
/// Composite alive state that runs move and shoot together. Move is updated before shoot each
/// frame, so move sees the shoot flags as the previous frame left them.
/// </summary>
public class AliveAnimStateMachine : AnimStateMachineBase
{
    public AliveAnimStateMachine(PlayerAnimation anim)
        : base(anim, StateName.Alive)
    {
        RegisterState(new MoveAnimState(anim));
        RegisterState(new ShootAnimState(anim));
    }

    public override void OnEnterState()
    {
        states[StateName.Move].OnEnterState();
        states[StateName.Shoot].OnEnterState();
    }

    public override void StateUpdate()
    {
        states[StateName.Move].StateUpdate();
        states[StateName.Shoot].StateUpdate();
    }

    public override void OnExitState()
    {
        states[StateName.Move].OnExitState();
        states[StateName.Shoot].OnExitState();
    }
}

public class DieAnimState : AnimStateBase
{
    /// <summary>
    /// dead makes the death callback fire once per entry.
    /// </summary>
    bool dead;
    float deadTime;
    public DieAnimState(PlayerAnimation anim)
        : base(anim, StateName.Die)
    {
        deadTime = Time.time;
    }

    public override void OnEnterState()
    {
        // Disables and zeroes every alive clip. The death clip is then played with
        // PlayMode.StopAll, which also stops any other clip on the component.
        foreach (MoveAnimation moveAnimation in animController.moveAnimations)
        {
            if (moveAnimation == null)
            {
                continue;
            }
            if (animController.animation[moveAnimation.clip.name] == null)
            {
                continue;
            }
            animController.animation[moveAnimation.clip.name].enabled = false;
            animController.animation[moveAnimation.clip.name].weight = 0;
        }

        animController.animation[animController.shoot.name].enabled = false;
        animController.animation[animController.shoot.name].weight = 0;
        animController.animation[animController.reload.name].enabled = false;
        animController.animation[animController.reload.name].weight = 0;
        animController.animation[animController.run.name].enabled = false;
        animController.animation[animController.run.name].weight = 0;
        animController.animation[animController.idle.name].enabled = false;
        animController.animation[animController.idle.name].weight = 0;
        animController.animation[animController.rebirth.name].enabled = false;
        animController.animation[animController.rebirth.name].weight = 0;

        animController.animation[animController.dead.name].time = 0;//start from begin anytime
        animController.animation.Play(animController.dead.name, PlayMode.StopAll);//DIE!
        dead = false;
        // The timer restarts on each entry, replacing the value set in the constructor.
        deadTime = Time.time;
    }

    public override void StateUpdate()
    {
        if (dead)
        {
            return;
        }
        // Elapsed Time.time is measured against the clip length, independent of the clip's
        // playback speed.
        if (Time.time - deadTime > animController.dead.length)
        {
            animController.GetComponent<PlayerController>().OnDeath();
            dead = true;//only one time
            return;
        }
    }

    public override void OnExitState()
    {
        animController.animation[animController.dead.name].enabled = false;
        animController.animation[animController.dead.name].weight = 0;
    }
}

/// <summary>
/// Owns the clip setup and the current animation state. The states read speed and angle, computed
/// here, and the joystick flags, which the controller writes.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
    public Transform rootBone;
    public Transform upperBodyBone;
    public Transform leftLegBone;
    public Transform rightLegBone;
    public AnimationClip idle;
    public AnimationClip shoot;
    public AnimationClip run;
    public AnimationClip rest;
    public AnimationClip reload;
    public AnimationClip dead;
    public AnimationClip rebirth;
    public AnimationClip gameWin;
    public MoveAnimation[] moveAnimations;

    /// <summary>
    /// Reload progress from 0 to 1; the ReloadTime setter mirrors it into CharacterStatus.
    /// </summary>
    private float _reloadTime;
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public float angle;
    float lowerBodyDeltaAngle;
    [HideInInspector]
    public bool rightJoystickActive;
    [HideInInspector]
    public bool leftJoystickActive;
    public bool isHaveShootMove = true;
    Vector3 lastPosition = Vector3.zero;
    Vector3 velocity = Vector3.zero;
    Vector3 localVelocity = Vector3.zero;
    Vector3 lowerBodyForwardTarget = Vector3.forward;
    Vector3 lowerBodyForward = Vector3.forward;


    AliveAnimStateMachine aliveStateMachine;
    DieAnimState dieState;
    public IState currentState;

    /// <summary>
    /// These bounds are read only by refreshLegBone.
    /// </summary>
    private float maxIdleSpeed = 0.5f;
    private float minWalkSpeed = 2f;
    CharacterStatus charState;
    public float ReloadTime
    {
        get
        {
            return _reloadTime;
        }
        set
        {
            _reloadTime = value;
            charState.ReloadTime = value;
        }
    }
    /// <summary>
    /// Looked up with GetComponent on every access.
    /// </summary>
    public Weapon weapon
    {
        get
        {
            return GetComponent<Weapon>();
        }
    }

    /// <summary>
    /// Layer map: shoot 1, reload 2 (upper body only), move clips 3 (legs only when the bones are
    /// set), idle 6, run 7, rest 8, and dead, rebirth and gameWin 9. The state objects are built at
    /// the end so that OnEnable can enter the alive machine.
    /// </summary>
    void Awake()
    {
        animation[shoot.name].layer = 1;
        animation[shoot.name].weight = 0;
        animation[shoot.name].speed = 1;
        animation[shoot.name].enabled = true;
        animation[reload.name].layer = 2;
        animation[reload.name].weight = 0;
        animation[reload.name].enabled = true;
		animation[reload.name].AddMixingTransform(upperBodyBone);
        MoveAnimation moveAnimation;
        for (int i = 0, count = moveAnimations.Length; i < count; i++)
        {
            moveAnimation = moveAnimations[i];
            if (moveAnimation == null || animation[moveAnimation.clip.name] == null)
            {
                continue;
            }
            moveAnimation.Init();
            animation[moveAnimation.clip.name].layer = 3;   //  all other move
            animation[moveAnimation.clip.name].enabled = true;
			if(leftLegBone != null)
			{
				animation[moveAnimation.clip.name].AddMixingTransform(leftLegBone);
			}
			if(rightLegBone != null)
			{
				animation[moveAnimation.clip.name].AddMixingTransform(rightLegBone);
			}
        }

        // Keeps the move clips on layer 3 at a shared normalized time, so blending between
        // directions stays in step.
        animation.SyncLayer(3);
        animation[idle.name].layer = 6;
        animation[idle.name].enabled = true;
        animation[idle.name].weight = 1;
        animation[run.name].layer = 7;
        animation[run.name].enabled = true;
        animation[run.name].weight = 0;
        animation[rest.name].layer = 8;
        // Rest plays once per trigger and is started again by MoveAnimState's timer or by
        // playRestAnimation.
        animation[rest.name].wrapMode = WrapMode.Once;
        animation[rest.name].enabled = false;
        animation[rest.name].weight = 0;
        animation[dead.name].layer = 9;
        animation[dead.name].enabled = false;
        animation[dead.name].weight = 0;
        animation[rebirth.name].layer = 9;  //  dead
        animation[rebirth.name].enabled = false;
        animation[rebirth.name].weight = 0;

        if (gameWin != null)
        {
            animation[gameWin.name].layer = 9;  //  dead
            animation[gameWin.name].enabled = false;
            animation[gameWin.name].weight = 0;
        }

        aliveStateMachine = new AliveAnimStateMachine(this);
        dieState = new DieAnimState(this);
        charState = GetComponent<CharacterStatus>();
    }

    void Start()
    {
        lastPosition = transform.position;
        // selectedCharID is one-based, hence the -1 when indexing charData.
        int currentGunID = PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID-1].outfit.currentGunID;
        WeaponData wd = StaticGameData.GetWeaponData(currentGunID);
        // Scales the reload clip to last wd.reloadSpeed seconds. Example: a 2 s clip with
        // reloadSpeed 0.5 plays at speed 4.
        animation[reload.name].speed = animation[reload.name].length / wd.reloadSpeed;
    }

    /// <summary>
    /// Enabling the component always re-enters the alive machine, whatever state was current when
    /// it was disabled.
    /// </summary>
    void OnEnable()
    {
        if (aliveStateMachine != null)
        {
            currentState = aliveStateMachine;
            currentState.OnEnterState();
        }
    }

    void OnDisable()
    {
        // Clearing both stick flags means a re-enabled component does not start with a held aim.
        rightJoystickActive = false;
        leftJoystickActive = false;
        if (currentState != null)
        {
            currentState.OnExitState();
        }
    }
    
    public void OnStartReload()
    {
        ((ShootAnimState)aliveStateMachine.GetState(StateName.Shoot)).OnNeedReload();
    }

    public float playRestAnimation()
    {
        animation.Blend(rest.name, 1f);
        return rest.length;
    }

    public float playGameWinAnimation()
    {
        if (gameWin == null)
        {
            return 0f;
        }
        animation.Blend(gameWin.name, 1);
        return gameWin.length;
    }

    public void OnStartDying()
    {
        // Exit runs before the switch so the alive states zero their weights and stop the weapon
        // before the death clip takes over.
        currentState.OnExitState();
        currentState = dieState;
        currentState.OnEnterState();
    }

    public void OnAlive()
    {
        currentState.OnExitState();
        currentState = aliveStateMachine;
        currentState.OnEnterState();
        // Resetting lastPosition keeps the next FixedUpdate from reading the respawn jump as
        // movement speed.
        lastPosition = transform.position;
    }

    void PlayFootStepSound()
    {
        // The run sound plays only while the run clip carries more than 0.2 weight.
        if (animation[run.name].weight > 0.2f)
        {
            charState.PlayCharSoundFX(charState.adiRun);
        }
    }

    void FixedUpdate()
    {
        // Velocity comes from the position change between physics steps and is flattened to the
        // character's local XZ plane. speed and angle then feed the move state's clip choice and
        // idle blend.
        velocity = (transform.position - lastPosition) / Time.deltaTime;

        localVelocity = transform.InverseTransformDirection(velocity);
        localVelocity.y = 0f;
        speed = localVelocity.magnitude;
        angle = HorizontalAngle(localVelocity);

        lastPosition = transform.position;
    }

    void LateUpdate()
    {
        // State logic runs in LateUpdate, after this frame's Update calls.
        currentState.StateUpdate();
        if (!rightJoystickActive || !isHaveShootMove)
        {
            return;
        }

        refreshLegBone();
    }

    public void refreshLegBone()
    {
        float idleWeight = 1 - Mathf.InverseLerp(minWalkSpeed, maxIdleSpeed, speed);
    }

    public static float HorizontalAngle(Vector3 direction)
    {
        // Heading in degrees from the local forward axis, positive toward +x. Example: (1, 0, 1)
        // gives 45 and (0, 0, -1) gives 180.
        return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
    }
}
