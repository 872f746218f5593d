/// <summary>
/// 被击倒的步骤：准备、倒地后退、停顿、爬起
/// </summary>
public enum HitFallState
{
	none,
	prepare,
	back,
	pause,
	forward
}
