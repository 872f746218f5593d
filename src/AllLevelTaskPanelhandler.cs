/*
 * Picks an offer for the selected character and shows it on a sale panel, then charges for it when
 * the player buys. TaskBattleSell calls GetPromoteItem and shows either a random on-sale item or a
 * qualifying weapon. TuiJianWeaponBattleSell shows a recommended weapon from CommonFunction.
 * ShowItemPromotion calls DecideDiscountItem, which leaves one discounted weapon or pack and its
 * discountPrice. BuyItemPack and BuyWeapon charge that stored discountPrice. SaleWeapon is written
 * by both GetPromoteItem and DecideDiscountItem, so whichever ran last decides its value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class AllLevelTaskPanelhandler : MonoBehaviour
{
	public Texture TuGold;
	public Texture TuDiamond;
	public GameObject TaskFailPanel;
	public GameObject CommoditymarketPanel;
	public GameObject NotEnoughToPayPanel;
	public GameObject UnLockCharacterPanel;
	public GameObject UnLockMapPanel;

    /// <summary>
    /// Random on-sale item chosen by GetPromoteItem, used by the item branch of TaskBattleSell.
    /// </summary>
    private ItemData SaleItem;

    /// <summary>
    /// Reset and refilled by GetPromoteItem and by DecideDiscountItem. After DecideDiscountItem it
    /// is non-null only when the weapon offer won over the pack.
    /// </summary>
    private WeaponData SaleWeapon; 

    /// <summary>
    /// Set by TuiJianWeaponBattleSell and GetTuiJianWeapon, and left null when no recommended
    /// weapon is found.
    /// </summary>
    private WeaponData TuiJianWeapon; 

    public UILabel BtnWords;
    /// <summary>
    /// Button of the weapon panel. When showFiledPanel is true its UIButtonMessage target is
    /// switched to LevelTask1Close, and nothing here switches it back.
    /// </summary>
    public GameObject BtnGobj;

    public UILabel btnWords2;
    /// <summary>
    /// Button of the item panel, switched to LevelTask2Close in the same way.
    /// </summary>
    public GameObject btnGobj2;

    /// <summary>
    /// Price after discount, computed in DecideDiscountItem. ShowItemPromotion displays it, and
    /// BuyItemPack and BuyWeapon charge it.
    /// </summary>
    private int discountPrice;

    /// <summary>
    /// Pack chosen by DecideDiscountItem when the weapon offer is not kept, otherwise null.
    /// </summary>
    private ItemPackData discountItem;
    private WeaponData discountWeapon;

    /// <summary>
    /// The weapon is shown only when Random.value &lt;= this value, so 0.75 gives the weapon about
    /// three times in four whenever one qualifies.
    /// </summary>
    public float promoteWeaponRate = 0.75f;

    /// <summary>
    /// Chance that DecideDiscountItem keeps a qualifying discounted weapon instead of a pack. At
    /// 0.25 a pack is chosen about three times in four.
    /// </summary>
    public float weaponDiscountRate = 0.25f;

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// showFiledPanel picks the failure title and the Continue button text, and redirects the panel
    /// button to its close handler. Otherwise the "TryThis" title is used and the button is left as
    /// it is.
    /// </summary>
    public void TaskBattleSell(bool showFiledPanel = false)
    {
		Debug.Log ("~~~~~~~~~~~~~~~TaskBattleSell~~~~~~~~");
        string bigTitle = null;
        if (showFiledPanel) {
            bigTitle = StaticGameScripts.GetSceneScript ("Global").GetScript ("HaveTrouble");
        } else {
            bigTitle = StaticGameScripts.GetSceneScript ("Global").GetScript ("TryThis");
        }
        Debug.Log ("===========================");

        // Needs at least one ItemData with onSale == 1, because GetPromoteItem indexes a random
        // element of that list.
        GetPromoteItem ();
        // Falls back to the item whenever no weapon qualified, so a weapon is never shown without
        // passing GetPromoteItem's filters.
        if (SaleWeapon == null || Random.value > this.promoteWeaponRate) {
            LevelTaskMission2Data mission2=new LevelTaskMission2Data();
            mission2.TuijianID = SaleItem.ItemID;
            mission2.ShopCategory=ShopCategory.Package;
            mission2.FailItemName = StaticGameScripts.GetSceneScript ("ItemDescribe").GetScript ("Name" + SaleItem.ItemID);
            // The item shows its full Price, with no discount applied.
            mission2.TokenCount2 = SaleItem.Price.ToString (); 
            mission2.ItemDes = StaticGameScripts.GetSceneScript ("ItemDescribe").GetScript ("Des" + SaleItem.ItemID);
            mission2.TuiGuangItemPic2 = SceneTools.LoadResources ("Texture/Item/bg_" + SaleItem.ItemID) as Texture;
            // BuyType 0 shows the gold icon; any other value shows the diamond icon.
            mission2.TokenPic2 = SaleItem.BuyType == 0 ? TuGold : TuDiamond;
            mission2.PanelSelf=TaskFailPanel;
            if (showFiledPanel) {
                this.btnGobj2.GetComponent<UIButtonMessage> ().functionName = "LevelTask2Close";
                Debug.Log ("道具礼包按钮重定向");
                mission2.BtnSureStr2 = StaticGameScripts.GetSceneScript ("Story").GetScript ("Continue");
            }

            mission2.BigTitle2 = bigTitle;
			GetComponent<TaskStringAll> ().ShowLevelTaskMission2 (mission2);
        } else
        {
            VelteLix.LevelTaskMission1Data mission1=new VelteLix.LevelTaskMission1Data();
            mission1.TuijianID = SaleWeapon.id;
            mission1.ShopCategory=ShopCategory.Weapon;
            mission1.ShaShangValue1 = "+" + SaleWeapon.power[1];
			// The price comes from initWeaponPrice, so a weapon above the player's MaxLevel shows
			// ignoreLvPrice.
			mission1.TokenCount1=initWeaponPrice(SaleWeapon);
            mission1.ItemDseName = SaleWeapon.WeaponName;
            mission1.ItemDes1 = SaleWeapon.WeaponDescribe;
            if (showFiledPanel) {
                this.BtnGobj.GetComponent<UIButtonMessage> ().functionName = "LevelTask1Close";
                Debug.Log ("武器礼包道按钮重定向");
                mission1.BtnSureStr1 = StaticGameScripts.GetSceneScript ("Story").GetScript ("Continue");
            }
            // The weapon picture is passed as a resource name built from modelName, not as a
            // loaded texture.
            mission1.TuiGuangItemPic1 = "bg_" + SaleWeapon.modelName;
            mission1.TokenPic1 = SaleWeapon.payType == 0 ? TuGold : TuDiamond;

            mission1.BigTitle1 = bigTitle;           
            VelteLix.LevelTaskMission1Module.instance.ShowLevelTaskMission1 (mission1);
        }
    }

	/// <summary>
	/// weaponFlag selects ShowTuiJianWeapon or ShowTuiJianWeaponOther. If that returns null, no
	/// panel is shown and the button is not redirected.
	/// </summary>
	public void TuiJianWeaponBattleSell(bool showFiledPanel = false,bool weaponFlag=true)
	{
		Debug.Log ("~~~~~~~~~~~~~~~TuiJianWeaponBattleSell~~~~~~~~");
		string bigTitle = null;
		if (showFiledPanel) {
			bigTitle = StaticGameScripts.GetSceneScript ("Global").GetScript ("HaveTrouble");
		} else {
			bigTitle = StaticGameScripts.GetSceneScript ("Global").GetScript ("TryThis");
		}
		TuiJianWeapon=null;
		if (weaponFlag) {
			TuiJianWeapon = CommonFunction.ShowTuiJianWeapon ();
		} else {
			TuiJianWeapon=CommonFunction.ShowTuiJianWeaponOther();
		}
		//有武器出售
		if (TuiJianWeapon != null) {
			VelteLix.LevelTaskMission1Data mission1=new VelteLix.LevelTaskMission1Data();
			mission1.TuijianID = TuiJianWeapon.id;
			mission1.ShopCategory=ShopCategory.Weapon;
			mission1.ShaShangValue1 = "+" + TuiJianWeapon.power[1];
			Debug.Log ("mission1.ShaShangValue1 =" + mission1.ShaShangValue1);
			mission1.TokenCount1=initWeaponPrice(TuiJianWeapon);
			mission1.ItemDseName = TuiJianWeapon.WeaponName;
			mission1.ItemDes1 = TuiJianWeapon.WeaponDescribe;
			if (showFiledPanel) {
				this.BtnGobj.GetComponent<UIButtonMessage> ().functionName = "LevelTask1Close";
				Debug.Log ("武器礼包道按钮重定向");
				mission1.BtnSureStr1 = StaticGameScripts.GetSceneScript ("Story").GetScript ("Continue");
			}
			mission1.TuiGuangItemPic1 = "bg_" + TuiJianWeapon.modelName;
			mission1.TokenPic1 = TuiJianWeapon.payType == 0 ? TuGold : TuDiamond;

			mission1.BigTitle1 = bigTitle;           
			VelteLix.LevelTaskMission1Module.instance.ShowLevelTaskMission1 (mission1);
		}
	}

	//实锤促销武器的价格显示
	private string initWeaponPrice(WeaponData weaponData){
		// Example: LevelLock 12 with MaxLevel 10 returns ignoreLvPrice. LevelLock 10 returns
		// Price.
		if (weaponData.LevelLock > PlayerStoreData.Instance.MaxLevel) {
			return weaponData.ignoreLvPrice.ToString ();
		} else {
			return weaponData.Price.ToString ();
		}
	}

    /// <summary>
    /// Rebuilds the offer on every call, so the weapon or pack shown can change from call to call
    /// because of the random choice.
    /// </summary>
    public void ShowItemPromotion()
    {
        this.DecideDiscountItem();
        // DecideDiscountItem leaves only the chosen offer set, so exactly one branch runs.
        if (this.SaleWeapon != null && this.discountItem == null)
        {
            CheapSongData game = new CheapSongData();
            game.weaponData = this.SaleWeapon;
            game.shopCategory = ShopCategory.Weapon;
            game.HaveItemStr = this.SaleWeapon.WeaponName + "X 1";
            // The "worth" text uses initWeaponPrice, but discountPrice was computed from Price,
            // even when ignoreLvPrice is displayed.
            game.worthStr = initWeaponPrice(SaleWeapon);
            game.ChaepWorthStr = this.discountPrice.ToString();
            // discount is a percentage, so 20 is displayed as "-20%".
            game.ChaepScaleStr = "-" + this.SaleWeapon.discount + "%";
            game.ChaepItemName = this.SaleWeapon.WeaponName;
            game.ItemBigTu = SceneTools.LoadResources("Texture/Shop/bg_" + this.SaleWeapon.id) as Texture;
            game.PanelSelf = this.CommoditymarketPanel;
            game.TokenPic = this.SaleWeapon.payType == 0 ? TuGold : TuDiamond;
            GetComponent<TaskStringAll>().ShowCheapSongPanel(game);
        }
        else if (this.SaleWeapon == null && this.discountItem != null)
        {
            CheapSongData game = new CheapSongData();
            game.packData = this.discountItem;
            game.HaveItemStr = this.discountItem.Describe;
            game.worthStr = this.discountItem.Price.ToString();
            game.ChaepWorthStr = this.discountPrice.ToString();
            game.ChaepScaleStr = "-" + this.discountItem.discountRate + "%";
            game.ChaepItemName = this.discountItem.ItemName;
            game.ItemBigTu = SceneTools.LoadResources("Texture/Item/bg_" + this.discountItem.ItemID) as Texture;
            game.PanelSelf = this.CommoditymarketPanel;
            // The pack branch always shows the diamond icon.
            game.TokenPic = this.TuDiamond;
            GetComponent<TaskStringAll>().ShowCheapSongPanel(game);
        }

    }

    /// <summary>
    /// Takes the first weapon in the character's list that is on sale, not owned, stronger than the
    /// equipped gun, and locked at most five levels above the player. It then picks one on-sale
    /// item at random.
    /// </summary>
    private void GetPromoteItem()
    {
        this.SaleWeapon = null;
        this.SaleItem = null;
        GlobalPlayerInfo info = GlobalPlayerInfo.instance;

        //示例话武器或道具
        List<WeaponData> list = StaticGameData.GetCharacterWeaponData(info.SelectedCharID);

		Debug.Log ("~~~~~weapon level 4 ~~~~~~");
		foreach (WeaponData weapon in list)
        {
            if (weapon.onSale == 0)
            {
                continue;
            }
            if (PlayerStoreData.Instance.HasGun(weapon.id))
            {
                continue;
            }
            CharacterArmData arm = PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
            // Compares the candidate's base power[0] against the equipped gun's power at its
            // current upgrade grade. Equal power is skipped.
            if (weapon.power[0] <= StaticGameData.GetWeaponData(arm.id).power[arm.grade])
            {
                continue;
            }
            // At player level 10, LevelLock 15 passes (5) and LevelLock 16 is skipped (6 > 5).
            if (weapon.LevelLock - PlayerStoreData.Instance.Level > 5)
            {
                continue;
            }
            this.SaleWeapon = weapon;
            break;
        }

        List<ItemData> list2 = new List<ItemData>();
        //取出可以出售的道具
        foreach (ItemData data in StaticGameData.ItemList)
        {
            if (data.onSale == 1)
            {
                list2.Add(data);
            }
        }
        // The integer Random.Range excludes its maximum, so every index from 0 to Count-1 can be
        // chosen.
        this.SaleItem = list2[Random.Range(0, list2.Count)];
    }

    /// <summary>
    /// Finds the weapon whose id equals GameData.tuijianGunId in the selected character's list, or
    /// leaves TuiJianWeapon null.
    /// </summary>
    private void GetTuiJianWeapon()
    {
        this.TuiJianWeapon=null;
        GlobalPlayerInfo info = GlobalPlayerInfo.instance;
        //示例话武器或道具
        List<WeaponData> list = StaticGameData.GetCharacterWeaponData(info.SelectedCharID);

        foreach (WeaponData weapon in list)
        {
            if(weapon.id==VelteLix.GameData.tuijianGunId){
                this.TuiJianWeapon=weapon;
                break;
            }
        }
    }

    /// <summary>
    /// Unlike GetPromoteItem, a weapon must have a discount and the player must already have
    /// reached its LevelLock. The weapon is kept with probability weaponDiscountRate; otherwise a
    /// random eligible pack replaces it.
    /// </summary>
    private void DecideDiscountItem()
    {
        this.SaleWeapon = null;
        this.discountItem = null;
        GlobalPlayerInfo info = GlobalPlayerInfo.instance;
        CharacterShopData data = StaticGameData.ShopWeapons[info.SelectedCharID];
        WeaponData data2 = StaticGameData.GetWeaponData(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
        // Power of the equipped gun at its grade, the bar that a discounted weapon's power[0] must
        // exceed.
        int num = data2.power[PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID).grade];

		Debug.Log ("~~~~~weapon level 5 ~~~~~~");
        foreach (int num2 in data.weapons)
        {
            WeaponData data3 = StaticGameData.GetWeaponData(num2);
            if (data3.discount > 0 && data3.power[0] > num && !PlayerStoreData.Instance.HasGun(num2) && PlayerStoreData.Instance.Level >= data3.LevelLock)
            {
                this.SaleWeapon = data3;
                break;
            }
        }

        List<ItemPackData> list = StaticGameData.ItemPackList;
        List<ItemPackData> list2 = new List<ItemPackData>();
        foreach (ItemPackData data4 in list)
        {
            // A pack is eligible when it is discounted and its levelLock is at or below the
            // player's level. The fallback branch indexes this list, so it must not be empty then.
            if ((data4.discountRate > 0) && (data4.levelLock <= PlayerStoreData.Instance.Level))
            {
                list2.Add(data4);
            }
        }
        if ((this.SaleWeapon != null) && ((UnityEngine.Random.value < this.weaponDiscountRate)))
        {
            this.discountWeapon = this.SaleWeapon;
            // Price is multiplied before dividing by 100f and the result is truncated. Price 999
            // with discount 15 gives 999*85/100 = 849.15, so 849.
            this.discountPrice = (int)((this.discountWeapon.Price * (100 - this.discountWeapon.discount)) / 100f);
        }
        else
        {
            // Clearing SaleWeapon makes ShowItemPromotion take the pack branch.
            this.SaleWeapon = null;
            this.discountItem = list2[UnityEngine.Random.Range(0, list2.Count)];
            // Same formula for packs: Price 500 with discountRate 30 gives 350.
            this.discountPrice = (int)((this.discountItem.Price * (100 - this.discountItem.discountRate)) / 100f);
        }
    }

    /// <summary>
    /// The affordability check and the charge use discountPrice from the last
    /// DecideDiscountItem, so that must run first.
    /// </summary>
    public bool BuyItemPack(ItemPackData packData)
    {
        PlayerStoreData data = PlayerStoreData.Instance;
        // BuyType 0 pays in gold and any other value in diamonds. ShowDiamondNotEnough gets 0 for
        // gold and 1 for diamonds.
        if (packData.BuyType == 0)
        {
            if (data.Gold >= this.discountPrice)
            {
                data.Gold -= this.discountPrice;
                // Currency is deducted before the contents are granted, and UpdateToken refreshes
                // the displayed balances afterwards.
                this.StoreItem(packData);
                CommonTools.UpdateToken();
                return true;
            }
            GetComponent<TaskStringAll>().ShowDiamondNotEnough(0);
            return false;
        }
        if (data.Diamond >= this.discountPrice)
        {
            data.Diamond -= this.discountPrice;
            this.StoreItem(packData);
            CommonTools.UpdateToken();
            return true;
        }
        GetComponent<TaskStringAll>().ShowDiamondNotEnough(1);
        return false;
    }

    /// <summary>
    /// Each element with elemID above 2000 is added as an item with its count; 2000 and below is
    /// granted as a gun, with num ignored.
    /// </summary>
    public void StoreItem(ItemPackData packData)
    {
        foreach (PackElement element in packData.elements)
        {
            if (element.elemID > 2000)
            {
                PlayerStoreData.Instance.BuyItem(element.elemID, element.num);
            }
            else
            {
                PlayerStoreData.Instance.BuyGun(element.elemID);
            }
        }
    }

    /// <summary>
    /// Already owned weapons return true without charging. As with packs, the check and the charge
    /// use discountPrice.
    /// </summary>
    public bool BuyWeapon(WeaponData weaponData)
    {
        PlayerStoreData instance = PlayerStoreData.Instance;
        if (instance.HasGun(weaponData.id))
        {
            return true;
        }

        if (weaponData.payType == 0)
        {
            if (instance.Gold >= this.discountPrice)
            {
                instance.Gold -= this.discountPrice;
                PlayerStoreData.Instance.BuyGun(weaponData.id);
                // Counter.OnGetWeapon runs only after a paid purchase, not for a weapon the player
                // already owns.
                Counter.OnGetWeapon();
                return true;
            }
            GetComponent<TaskStringAll>().ShowDiamondNotEnough(0);
            return false;
        }
        if (instance.Diamond >= this.discountPrice)
        {
            instance.Diamond -= this.discountPrice;
            PlayerStoreData.Instance.BuyGun(weaponData.id);
            Counter.OnGetWeapon();
            return true;
        }
        GetComponent<TaskStringAll>().ShowDiamondNotEnough(1);
        return false;
    }

}
