/// <summary>
/// 包含子状态的动画状态机
/// </summary>
public interface IStateMachine
{
	void RegisterState(IState state);

	/// <summary>
	/// Switches to the state registered under that name by RegisterState.
	/// </summary>
	void SetState(StateName stateName);

	IState GetState(StateName stateName);
}
