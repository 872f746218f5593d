using UnityEngine;
using VelteLix;

/// <summary>
/// Buy-token panel of the menus. Diamond packs are paid through the billing of the exchange
/// window; gold packs are paid with diamonds here, at ten diamonds to the yuan of the pack's
/// price.
/// </summary>
public class ShowBuyTokenPanel : MonoBehaviour
{
    /// <summary>
    /// Starts the payment of diamond pack index (0 to 3).
    /// </summary>
    public void AttemptBuyDiamond(int index)
    {
        BattleConversionModule.instance.OnAttemptBuyDiamond(index, true);
    }

    /// <summary>
    /// Price in diamonds of gold pack index: its yuan price times ten.
    /// </summary>
    public int GetGoldNumById(int index)
    {
        return CsConst.PayDiamondForGold[index] * 10;
    }

    /// <summary>
    /// Takes price diamonds and gives the gold of pack index; does nothing when the diamonds are
    /// short.
    /// </summary>
    public void AttemptBuyGold(int index, int price)
    {
        if (PlayerStoreData.Instance.Diamond < price)
        {
            return;
        }
        PlayerStoreData.Instance.Diamond -= price;
        PlayerStoreData.Instance.Gold += CsConst.CommodityGoldNum[index];
        PlayerStoreData.Instance.SaveData();
        CommonFunction.refreshMoney();
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"), true);
    }
}
