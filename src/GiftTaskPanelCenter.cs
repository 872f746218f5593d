/*
 * Builds a vertical list of gift packs and sells them for diamonds. Start registers the panel in
 * GameData, picks which of the three gift buttons to show from ShouChongGiftType, and calls
 * GiftClick. GiftClick repeats that toggle, keeps the packs whose ItemID is below 2113, returns
 * the previous rows to GamePool and spawns one GiftItemCenter row per pack. BuyItem stores the
 * chosen pack ID in GameData.itemPackageId. It then opens the money purchase panel when Price
 * exceeds Diamond, or else calls buyItemSuccess, which reads that ID back, deducts the price and
 * grants the pack's contents.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

public class GiftTaskPanelCenter : MonoBehaviour {

    public List<ItemData> charcaterItems;
    public GameObject GiftItemPre;
	private List<GameObject> shopTaskItemListClon;
    public GiftItemCenter shoptask;
	public UIImageButton RechageGift;
	public UIImageButton Gift;
	public UIImageButton Gift2;
    // Use this for initialization
	void Start () {
		GameData.giftTaskPanelCenter = this;
		// Types 0 and 1 show the recharge and Gift buttons. Any other value shows only Gift2.
		if(PlayerStoreData.Instance.ShouChongGiftType == 0 || PlayerStoreData.Instance.ShouChongGiftType == 1)
		{
			RechageGift.gameObject.SetActive(true);
			Gift.gameObject.SetActive(true);
			Gift2.gameObject.SetActive(false);
		}else{
			RechageGift.gameObject.SetActive(false);
			Gift.gameObject.SetActive(false);
			Gift2.gameObject.SetActive(true);
		}
		GiftClick ();
	}
    public void GiftClick()
    {

		if(PlayerStoreData.Instance.ShouChongGiftType == 0 || PlayerStoreData.Instance.ShouChongGiftType == 1)
		{
			RechageGift.gameObject.SetActive(true);
			Gift.gameObject.SetActive(true);
			Gift2.gameObject.SetActive(false);
		}else{
			RechageGift.gameObject.SetActive(false);
			Gift.gameObject.SetActive(false);
			Gift2.gameObject.SetActive(true);
		}
        charcaterItems = new List<ItemData>();
        List<ItemPackData> itemPackgeDataList = StaticGameData.ItemPackList;
        foreach (ItemPackData j in itemPackgeDataList)
        {
            if (j.ItemID < 2113)
            {
                // ItemPackData entries go into a List<ItemData>, so each pack is treated through
                // its ItemData fields.
                charcaterItems.Add(j);
            }

        }

        // Returning the earlier rows to the pool first keeps repeated calls from stacking
        // duplicate rows under the grid.
        if (shopTaskItemListClon != null)
		{	
			foreach(GameObject shopTaskItem in shopTaskItemListClon)
			{
                GamePool.despawn(shopTaskItem);
			}
		}
		shopTaskItemListClon = new List<GameObject>();
		
		for(int i=0; i<charcaterItems.Count; i++)
		{
			GameObject itemObjClone = GamePool.spawn(GiftItemPre,true);
			itemObjClone.transform.parent = GameObject.Find("GiftTaskUIGrid").transform;
			// Rows go straight down, 150 units apart. For example, row i = 2 sits at y = -300.
			itemObjClone.transform.localPosition  = new Vector3(0,-150*i,-550);
			itemObjClone.transform.localRotation = new Quaternion(0,0,0,0);
			itemObjClone.transform.localScale = new Vector3(1,1,1);
			if(shopTaskItemListClon != null)
			{
				shopTaskItemListClon.Add(itemObjClone);
			}

            shoptask = itemObjClone.GetComponent<GiftItemCenter>();
			shoptask.data = charcaterItems[i];
			shoptask.ItemName.text = charcaterItems[i].ItemName.ToString ();
			shoptask.ItemDescribe.text = charcaterItems[i].ItemDescribe.ToString();
			shoptask.ItemPrice.text = charcaterItems[i].Price.ToString();
            shoptask.ItemPic.spriteName = "bg_" + charcaterItems[i].ItemID;
            Debug.Log(charcaterItems[i].ItemDescribe);

		}
        // LoginGiftManager.Start reads this flag and opens its daily-login view when it is true.
        GameData.isDailyGift = true;
    }
    public void BuyItem(ItemData item, GameObject btn)
    {
        Debug.Log("购买礼包~" + item.ItemID);
        // buyItemSuccess takes the pack from GameData.itemPackageId, not from a parameter, so this
        // must be set before either purchase path runs.
        GameData.itemPackageId = item.ItemID;
        ItemPackData packData = StaticGameData.getItemPackData(item.ItemID);
        if (packData != null)
        {
            Debug.Log("packData.truthMoney1:"+packData.truthMoney);
            // Checks the pack's Price against the diamond balance.
            if (packData.Price > PlayerStoreData.Instance.Diamond)
            {
                Debug.Log("packData.truthMoney2:" + packData.Price);
                GameData.buyTypeGlobal = BuyType.BuyGiftPackage;
                CommonFunction.showMoneyPurchasePanel(true);
            }
            else
            {
                Debug.Log("packData.truthMoney3:" + packData.Price);
                buyItemSuccess();
            }
        }
    }




    /// <summary>
    /// Shows the success message first, then looks up the pack stored in GameData.itemPackageId.
    /// Returns the pack's money string, or an empty string when no pack has that ID.
    /// </summary>
    public string buyItemSuccess()
    {
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"),true);
        

        ItemPackData packData = StaticGameData.getItemPackData(GameData.itemPackageId);
        Debug.Log("GameData.itemPackageId:" + GameData.itemPackageId);
        if (packData != null)
        {
            if (packData.Price > PlayerStoreData.Instance.Diamond)
            {
                GameData.buyTypeGlobal = BuyType.BuyGiftPackage;
                CommonFunction.showMoneyPurchasePanel(true);
            }
            else
            {
                // Diamonds are deducted only in this branch, where the balance covers Price.
                PlayerStoreData.Instance.Diamond -= packData.Price;
            }
        }
        else
        {
            return string.Empty;
        }

        foreach (PackElement element in packData.elements)                                 
        {
            // Element IDs above 2000 are added as items with their count. IDs of 2000 or below are
            // given as a single gun each.
            if (element.elemID > 2000)
            {
                PlayerStoreData.Instance.BuyItem(element.elemID, element.num);
            }
            else
            {
                PlayerStoreData.Instance.BuyGun(element.elemID);
            }
        }
        PlayerStoreData.Instance.SaveData();
        return packData.money;
    }
}
