/// <summary>
/// 战斗镜头朝向
/// </summary>
public enum CameraDirection
{
	Front,
	Right,
	Back,
	Left
}
