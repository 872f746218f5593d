/// <summary>
/// 子弹击中效果类型，名字与HitType中的效果名一致
/// </summary>
public enum HitTypeEnum
{
	None,
	Sand,
	Metal,
	Wood
}
