/*
 * Base for zombie AI state components. Init stores the state's ZombieState and registers the
 * component with the ZombieAIStateController that must sit on the same object. ChangeState passes
 * requested states to EnemyController. Sibling components are looked up on first use and cached.
 * Subclasses override the empty StartState, StopState, SameStateStart and OnStateDecision hooks.
 */
using UnityEngine;


/// <summary>
/// 僵尸行为控制状态
/// </summary>
[RequireComponent(typeof(ZombieAIStateController))]
public class ZombieAIState : MonoBehaviour {
	[HideInInspector]
	public ZombieState lastState;
	[HideInInspector]
	public Vector3 damagerDirection = Vector3.zero;
	
	// 僵尸当前状态
	protected ZombieState state;
	protected ZombieAIStateController aiController;
	private ZombieBuffManager	_buffManager;
	private EnemyController controller;
	private PlayerMovementMoter _moveMoter;
	
	
	protected EnemyController Controller{
		get{
			// The lookup is retried on every access until a component is found, and the getter
			// returns null if there is none.
			if( controller == null ){
				controller = GetComponent<EnemyController>();
			}
			return controller;
		}
	}
	
	protected PlayerMovementMoter movementMoter{
		get {
			if (_moveMoter == null) {
				_moveMoter = GetComponent<PlayerMovementMoter>();
			}
			return _moveMoter; 
		}
	}
	
	
	protected ZombieBuffManager buffManager{
		get {
			if( _buffManager == null){
				_buffManager = GetComponent<ZombieBuffManager>();
			}
			return _buffManager;
		}
	}
	
	public ZombieState State{
		get {
			return state;
		}
	}
	
	/// <summary>
	/// aiController is only assigned here, so subclasses must call Init before anything uses it.
	/// </summary>
	protected void Init( ZombieState s ){
		state = s;
		aiController = GetComponent<ZombieAIStateController>();
		aiController.RegisterState( this );
	}
	
	protected void ChangeState( ZombieState newState ){
		// If the object has no EnemyController, the request is silently dropped.
		if (Controller != null) {
			Controller.SetState(newState);
		}
	}
	
	/// <summary>
	/// 当需要做出状态动作的决策时，重新判断状态
	/// </summary>
	protected virtual void OnStateDecision(){ }
	
	/// <summary>
	/// 开始状态。
	/// sameStateStart 表示是否强制将状态切换为当前状态。
	/// </summary>
	public virtual void StartState( bool sameStateStart = false ){ }
	
	public virtual void StopState(){ }
	
	public virtual void SameStateStart(){ }
}
