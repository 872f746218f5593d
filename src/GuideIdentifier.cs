/// <summary>
/// The tutorial guides. The numbers are the guide ids kept in PlayerStoreData.remainGuides
/// (0 to 11, all pending on a new profile).
/// </summary>
public enum GuideIdentifier
{
    BattlePlayOperation = 0,
    BattlePlayOperationFire,
    EnterShopOperation,
    BuySkillOperation,
    DamageItem,
    CollectItem,
    UseBattleShop,
    UpgradeWeapon,
    LearnInnate,
    UseResurrection,
    UseHealthBag,
    LuckDraw,
}
