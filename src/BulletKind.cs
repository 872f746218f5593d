/// <summary>
/// 子弹种类
/// </summary>
public enum BulletKind
{
	Bullet,
	Fire
}
