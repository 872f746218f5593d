/// <summary>
/// 角色动画状态名
/// </summary>
public enum StateName
{
	Alive,
	Move,
	Shoot,
	Die
}
