/// <summary>
/// What a top-up gift slot gives.
/// </summary>
public enum ShouChongItemType
{
    Weapon,
    item,
    gold,
    diamond,
    unLockChar,
}
