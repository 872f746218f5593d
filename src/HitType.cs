/// <summary>
/// 场景种类
/// </summary>
public class HitType
{
    /// <summary>
    /// Fallback effect name when a hit object has no effect type.
    /// </summary>
    public static string None = "None";

    /// <summary>
    /// 沙地
    /// </summary>
    public static string Sand = "Sand";

    /// <summary>
    /// 金属
    /// </summary>
    public static string Stone = "Metal";

    /// <summary>
    /// 木头
    /// </summary>
    public static string Wood = "Wood";
}
