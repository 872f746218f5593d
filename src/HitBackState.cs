/// <summary>
/// 被击退的步骤：后退、停顿、向前恢复
/// </summary>
public enum HitBackState
{
	none,
	back,
	pause,
	forward
}
