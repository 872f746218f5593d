/*
 * Holds the widgets and ItemData for one item row. Unlike GiftItemCenter, it always buys through
 * GameData.giftTaskPanelCenter.
 */
using UnityEngine;
using VelteLix;

public class PointsItemCenter : MonoBehaviour
{
    public UISprite ItemPic;
    public UILabel ItemPrice;
    public UILabel ItemDescribe;
    public UIImageButton ItemBuy;

    // 道具
    public ItemData data;

    public void BuyItem(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~buyItem~~~~~~~~");
        GiftTaskPanelCenter giftTaskPanelCenter = GameData.giftTaskPanelCenter;
        giftTaskPanelCenter.BuyItem(this.data, btn);
    }

}
