/// <summary>
/// 僵尸出生位置的选取方式
/// </summary>
public enum SpawnStrategy
{
	/// <summary>
	/// 地图内任意出生点
	/// </summary>
	Global,
	/// <summary>
	/// 主角附近的出生点
	/// </summary>
	Nearby,
	/// <summary>
	/// 紧贴主角周围
	/// </summary>
	CloseAround
}
