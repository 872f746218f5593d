/// <summary>
/// 动画状态
/// </summary>
public interface IState
{
	StateName Name { get; }

	/// <summary>
	/// The machine holding this state; writable, so it is set after construction.
	/// </summary>
	IStateMachine SuperState { get; set; }

	void OnEnterState();

	void StateUpdate();

	void OnExitState();
}
