/*
 * Holds the widgets and ItemData for one gift item row. A buy click goes to the nearest parent
 * LoginGiftManager, or else to the shared GiftTaskPanelCenter.
 */
using UnityEngine;
using VelteLix;

public class GiftItemCenter : MonoBehaviour 
{
    public UISprite ItemPic;

    public UILabel ItemName;
    public UILabel ItemPrice;
    public UILabel ItemDescribe;
    public UIButton ItemBuy;

    // 道具
    public ItemData data;

    public void BuyItem(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~buyItem~~~~~~~~");
        // A row of the login gift panel buys through that panel's LoginGiftManager.
        LoginGiftManager loginGift = GetComponentInParent<LoginGiftManager>();
        if (loginGift != null)
        {
            loginGift.BuyItem(this.data, btn);
            return;
        }
        // Reached only when no ancestor has a LoginGiftManager, so GameData.giftTaskPanelCenter
        // must already be assigned.
        GiftTaskPanelCenter giftTaskPanelCenter = GameData.giftTaskPanelCenter;
        giftTaskPanelCenter.BuyItem(this.data, btn);
    }

}
