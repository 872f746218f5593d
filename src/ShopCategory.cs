/// <summary>
/// The shop's tabs.
/// </summary>
public enum ShopCategory
{
    Weapon,
    Skill,
    Innate,
    Package,
}
