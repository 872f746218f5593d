/// <summary>
/// BuffDmgInfo.buff 的取值
/// </summary>
public class BuffTypes
{
	/// <summary>
	/// 无附加效果
	/// </summary>
	public const int NONE = 0;
	/// <summary>
	/// 击退
	/// </summary>
	public const int HIT_BACK = 1;
	/// <summary>
	/// 燃烧
	/// </summary>
	public const int BURN = 2;
	/// <summary>
	/// 持续伤害
	/// </summary>
	public const int DMG = 3;
}
