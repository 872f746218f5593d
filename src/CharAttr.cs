/// <summary>
/// 角色属性，天赋id为 CsConst.INNATE_BASEID 加上它的值
/// </summary>
public enum CharAttr
{
	HP = 1,
	ATT = 2,
	DEFENSE = 3,
	LOAD = 4,
	MSPEED = 5,
	CRITODDS = 6
}
