/// <summary>
/// 引导手指的显示方式
/// </summary>
public enum FingerShowType
{
	PointDown,
	PointRight,
	PointLeft,
	LeftRotate,
	RightRotate
}
