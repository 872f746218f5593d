/*
 * Shows a first-top-up reward panel and grants its prizes. Start fills every label from the
 * "SignPanel" localized scripts, and InitPanelItem keeps the prize list and paints each prize
 * slot's picture and count. GetAllChongZhiItem walks that same list, credits each prize to
 * PlayerStoreData according to its type, refreshes the main-screen totals, hides both buttons and
 * flags the prize as claimed. GetAllChongZhiItem reads shouChong, so it relies on InitPanelItem
 * having stored the list before the claim button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstChongZhiPanel : MonoBehaviour {

	public List<GameObject> PrizeLists;
	public GameObject GetBtn;
	public GameObject chongZhiBtn;
    public GameObject LoginButton;
    public GameObject FirstButton;
	public UILabel IderStr;
	public UILabel chongzhi;
	public UILabel Renyi;
	public UILabel Song;
	public UILabel Context01;
	public UILabel BigBag;
	public UILabel Context02;
	public UILabel btnGetStr;
	public UILabel btnChongZhi;

	public Texture goldPic;
	public Texture DfiPic;

    private List<ShouChongItem> shouChong;
    private int commodityIndex = 0;

    void Start()
    {
		IderStr.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("MyIder");
		chongzhi.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("YouChongZhi");
		Renyi.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("RandromMoney");
		Song.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("SongStr");
		// The "Diamonds" script is a format string, and "588" is placed into its {0} slot.
		Context01.text = string.Format(StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds"),"588");
		BigBag.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("BigGiftBag");
		Context02.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("FirstChongZhi");
		btnGetStr.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("LingQu");
		btnChongZhi.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("FirstChongBtn");
		PanelTitle.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("TitleStr");
		FirstButton.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("TitleStr");

	}

    public UILabel PanelTitle;

    private void InitPanelItem(List<ShouChongItem> jiangpin)
    {
        shouChong = jiangpin;

        int Id = 0;
        for (int i = 0; i < PrizeLists.Count; i++)
        {
            Id = i+1; 

			// Slot i looks up the scene object "Tu_gift" plus (i + 1), so slot 0 uses Tu_gift1.
			// jiangpin needs at least PrizeLists.Count entries, or the index throws.
			GameObject.Find("Tu_gift"+Id).GetComponent<UITexture>().mainTexture = jiangpin[i].ShouChongTexture;
			// The count text is shown exactly as stored; it is only parsed as a number when the
			// prize is granted.
			PrizeLists[i].transform.GetChild(0).GetComponentInChildren<UILabel>().text = jiangpin[i].ShouChongItemNum;
        }
    }

    //领取首冲奖励
    public void GetAllChongZhiItem()
    {
        // Acts only while exactly one touch is down. With zero touches or with several fingers
        // nothing is granted, and the buttons stay visible.
        if (Input.touchCount != 1)
        {
            return;
        }
        for (int i = 0; i < shouChong.Count; i++)
        {
            Debug.Log("shouChongId" + shouChong[i].ItemId);
            
            //武器
            if (shouChong[i].ItemType.Equals(ShouChongItemType.Weapon))
            {
                SyncWeaponData(shouChong[i].ItemId);
            }
            else if (shouChong[i].ItemType.Equals(ShouChongItemType.item))
            {
                SyncItemData(shouChong[i]);
            }
            else if (shouChong[i].ItemType.Equals(ShouChongItemType.gold))
            {
                // ShouChongItemNum is a string; int.Parse throws on text that is not a whole
                // number, which stops the rest of the loop.
                SyncTokenData(int.Parse(shouChong[i].ShouChongItemNum), true);
            }
            else if (shouChong[i].ItemType.Equals(ShouChongItemType.diamond))
            {
                SyncTokenData(int.Parse(shouChong[i].ShouChongItemNum), false);
            }
        }

        //在主界面上更新
        CommonTools.UpdateToken();
        GetBtn.SetActive(false);
		chongZhiBtn.SetActive(false);
        // Marks the first-top-up reward as taken once every prize in the list has been processed.
        PlayerStoreData.Instance.PrizeLingQuState = true;
    }

    //同步 道具
    private void SyncItemData(ShouChongItem GetItem)
    {
        Debug.Log("领取道具");
        // An item the player already owns gets its stack raised. Otherwise BuyItem creates it with
        // the prize count.
        if (PlayerStoreData.Instance.HasItem(GetItem.ItemId))
        {
			PlayerStoreData.Instance.GetItem(GetItem.ItemId).number += int.Parse(GetItem.ShouChongItemNum);
        }
        else
        {
			PlayerStoreData.Instance.BuyItem(GetItem.ItemId, int.Parse(GetItem.ShouChongItemNum));
        }
    }

    private void SyncWeaponData(int WeaponID)
    {
        // A weapon the player already owns is skipped, and nothing else is given in its place.
        if (!PlayerStoreData.Instance.HasGun(WeaponID))
        {
			Debug.Log("领取武器");
            PlayerStoreData.Instance.BuyGun(WeaponID);
        }
    }

    private void SyncTokenData(int Token, bool isGold)
    {
        if (isGold)
        {
            PlayerStoreData.Instance.Gold += Token;
        }
        else
        {
            PlayerStoreData.Instance.Diamond += Token;
        }
        // Saves after every gold or diamond change, so each currency prize is written on its own.
        PlayerStoreData.Instance.SaveData();
    }

}
