/// <summary>
/// 主角受到伤害的来源
/// </summary>
public enum DamageSource
{
	Monster,
	SceneObj
}
