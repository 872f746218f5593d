/*
 * Building blocks for a nested animation state machine. AnimStateBase is a leaf state, and
 * AnimStateMachineBase is a machine that is also a state; both hold the PlayerAnimation they drive
 * and a link to their parent. A machine collects its children with RegisterState, which points
 * each child's SuperState back at the machine, and finds them by StateName. MoveAnimation pairs a
 * clip with a movement velocity and derives a flat speed and heading from it.
 */
using UnityEngine;
using System.Collections.Generic;

#region AnimState

[System.Serializable]
public class MoveAnimation
{
    public AnimationClip clip;
    public Vector3 velocity;

    [HideInInspector]
    public float weight;
    [HideInInspector]
    public bool currentBest;
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public float angle;

    public MoveAnimation() { }
    /// <summary>
    /// Drops the vertical part first, so velocity (3, 2, 4) becomes (3, 0, 4), which gives speed 5
    /// and an angle taken from the flat vector only.
    /// </summary>
    public void Init()
    {
        velocity.y = 0;

        speed = velocity.magnitude;
        angle = PlayerAnimation.HorizontalAngle(velocity);
    }
}

public class AnimStateBase : IState
{
    protected StateName stateName;
    protected PlayerAnimation animController;
    protected AnimStateMachineBase superState;

    protected AnimStateBase(PlayerAnimation anim, StateName stateName)
    {
        this.animController = anim;
        this.stateName = stateName;
    }

    public StateName Name
    {
        get { return stateName; }
    }

    public IStateMachine SuperState 
    { 
        get { return superState; } 
        // The as cast stores null when the given machine is not an AnimStateMachineBase.
        set { superState = value as AnimStateMachineBase; }
    }

    public virtual void OnEnterState() { }

    public virtual void StateUpdate() { }

    public virtual void OnExitState() { }
}

public class AnimStateMachineBase : IState, IStateMachine
{
    protected StateName stateName;
    protected PlayerAnimation animController;
    protected AnimStateMachineBase superState;

    public Dictionary<StateName, IState> states;

    protected AnimStateMachineBase(PlayerAnimation anim, StateName name)
    {
        this.animController = anim;
        this.stateName = name;
        this.states = new Dictionary<StateName, IState>();
    }

    public StateName Name
    {
        get { return stateName; }
    }

    public IStateMachine SuperState
    {
        get { return superState; }
        set { superState = value as AnimStateMachineBase; }
    }

    /// <summary>
    /// A name already in the dictionary is ignored: the first state is kept and the new state's
    /// SuperState is left untouched.
    /// </summary>
    public void RegisterState(IState state)
    {
        if (!states.ContainsKey(state.Name))
        {
            states.Add(state.Name, state);
            state.SuperState = this;
        }
    }

    public virtual void SetState(StateName stateName) { }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a name that was never registered.
    /// </summary>
    public virtual IState GetState(StateName stateName) { return this.states[stateName]; }

    public virtual void OnEnterState() { }

    public virtual void StateUpdate() { }

    public virtual void OnExitState() { }
}

#endregion
