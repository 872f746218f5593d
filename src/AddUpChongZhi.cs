/*
 * Drives a cumulative-recharge reward panel. It builds one reward list per tier from
 * StaticGameData.SignRewardS.DailyGainS1 and shows the tier rows through PrizeItemInfo components.
 * When a row is picked, ShowClickIdGiftBag stores the tier in ClickID, redraws the prize slots
 * through InitPanelItem and decides whether GetBtn is shown. GetAllChongZhiItem claims a tier: it
 * re-derives that tier's rewards, applies each one to PlayerStoreData and marks the tier claimed.
 * All claim state sits in PlayerStoreData arrays indexed by tier, so a tier index must be valid in
 * AddUpGetPrizeStates, PrizeHaveOrNo, AllChong and AddUpContents alike.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;
	
public class AddUpChongZhi : MonoBehaviour {
	/// <summary>
	/// Prize slot objects of the detail area; slot i shows the i-th reward of the selected tier and
	/// is hidden when the tier has fewer rewards.
	/// </summary>
	public List<GameObject> PrizeLists;
	/// <summary>
	/// Tier rows, each carrying a PrizeItemInfo; row i matches AllChong[i] and index i of the claim
	/// arrays.
	/// </summary>
	public List<GameObject> AddUpContents;
	
	public GameObject GetBtn;
	public UILabel PanelTitle;
	public UILabel PanelDes;
	public UILabel ContentTitle;
	public UILabel JTLab;
	public UILabel BtnGetStr;
	public Texture GoldPic;
	public Texture DfiPic;
	
	public List<Texture> giftIcons;
	public GameObject btnClose;
	
	public GameObject btnGetGift;
	
	public UILabel isHave;
	
	/// <summary>
	/// One AddUpGiftInfo per DailyGainS1 entry in the same order, so the tier index doubles as the
	/// list index; InstansItemList rebuilds it.
	/// </summary>
	private List<AddUpGiftInfo> AllChong;
	private int CommodityIndex;
	/// <summary>
	/// Tier currently shown; ChangeBtnState reads it, so it has to be set before InitPanelItem
	/// runs.
	/// </summary>
	private int ClickID;
	private List<ShouChongItem> shouChongItem;

	void Start(){
		// Publishes this instance through GameData so other code can reach the open panel.
		GameData.addUpChongZhi = this;	
		UIEventListener.Get(this.btnClose).onClick = CloseButtonClick;
		// Installs the default purchase or claim handler on btnGetGift; SelectedEventWhenClickGET
		// may later replace it.
		gotoRecharge();
		// AllChong must exist before any row click reaches ShowClickIdGiftBag, which indexes it
		// directly.
		InstansItemList();
		InitPrizeToolBar();
	
		// isHave is only ever activated, here, when the PrizeLingQuState flag is set.
		if(PlayerStoreData.Instance.PrizeLingQuState){
			isHave.gameObject.SetActive(true);
		}
	}
	
	private int _flagPositionY = 60;
	
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy(){
		// Clears the remembered tier so the next panel instance starts with no preselected row.
		PlayerStoreData.Instance.LocateItem =-1;
	}
	
	/// <summary>
	/// 通过重连得到下标,并初始化界面
	/// </summary>
	private void InitPanelItemByReId(){
		
		// Reopens the tier remembered in LocateItem when it is still unclaimed; otherwise falls
		// back to the first unclaimed tier, and selects nothing when every tier is claimed.
		if(PlayerStoreData.Instance.LocateItem != -1 && !PlayerStoreData.Instance.AddUpGetPrizeStates[PlayerStoreData.Instance.LocateItem])
		{
			InitPanelItem(AllChong[PlayerStoreData.Instance.LocateItem]);
			AddUpContents[PlayerStoreData.Instance.LocateItem].GetComponent<PrizeItemInfo>().SetSelectState();
		}else{
			for (int i = 0; i < PlayerStoreData.Instance.AddUpGetPrizeStates.Length ; i++) {
				if(!PlayerStoreData.Instance.AddUpGetPrizeStates[i]){
					Debug.Log("展示出选择的礼包:"+i);
					InitPanelItem(AllChong[i]);
					AddUpContents[i].GetComponent<PrizeItemInfo>().SetSelectState();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// 初始化界面
	/// </summary>
	private void InitPanelItem(AddUpGiftInfo addUpGift){
		// arrIndex is the 1-based slot number used in object names, so slot 0 looks up "Tu_gift1".
		int arrIndex =0;
		List<ShouChongItem> items = addUpGift.ShouChongItems;
		for (int i = 0; i < PrizeLists.Count; i++)
		{
			arrIndex = i+1;
			if(i<=items.Count-1){
				PrizeLists[i].gameObject.SetActive(true);
				// GameObject.Find only sees active objects, so the slot has to be activated on the
				// line above before its texture object is looked up by name.
				GameObject TuGift = GameObject.Find("Tu_gift"+arrIndex);
				// Scale is only set in two cases: a diamond or character reward in slot 0 gets
				// 100x120, and a weapon in any slot gets 150x120; other rewards keep whatever
				// scale the slot already had.
				if(items[i].ItemType == ShouChongItemType.diamond || items[i].ItemType == ShouChongItemType.unLockChar){
					if(i==0){
						TuGift.transform.localScale = new Vector3(100f,120f,1f);
					}
				}
				if(items[i].ItemType == ShouChongItemType.Weapon){
					TuGift.transform.localScale = new Vector3(150f,120f,1f);
				}
				Debug.Log("展示出选择的礼包Texture name:"+items[i].ShouChongTexture.name);
				TuGift.GetComponent<UITexture>().mainTexture = items[i].ShouChongTexture;
				// The count text goes into the label under the slot's first child; for weapons and
				// characters it is descriptive text rather than a number.
				PrizeLists[i].transform.GetChild(0).GetComponentInChildren<UILabel>().text = items[i].ShouChongItemNum;
				// Runs once per shown slot; it depends only on ClickID, so repeating it gives the
				// same result.
				ChangeBtnState();
			}else{
				// Slots beyond the reward count are hidden; with 5 slots and 3 rewards, slots 3
				// and 4 are hidden.
				PrizeLists[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 奖品条目设置
	/// </summary>
	private void InitPrizeToolBar(){
		// giftIcons, CsConst.AddUpDiamondNum and AddUpGetPrizeStates each need at least as many
		// entries as AddUpContents, since all are indexed by i.
		for (int i = 0; i < AddUpContents.Count; i++) {
			PrizeTemp prize = new PrizeTemp();
			prize.ArrayId =i;
			// Tier 0 gets a fixed first-recharge text; every other tier gets the localized prefix,
			// then that tier's diamond threshold from CsConst.AddUpDiamondNum, then the localized
			// suffix.
			if(i==0){
				prize.ReveakStrInfo = (string)StaticGameScripts.GetSceneScript("SignPanel").GetScript("FirstChongZhiTiShi");
			}else{
				prize.ReveakStrInfo = (string)StaticGameScripts.GetSceneScript("SignPanel").GetScript("OneChongZhi") + CsConst.AddUpDiamondNum[i] + (string)StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
			}
			prize.ReveakIcon = giftIcons[i];
			if(PlayerStoreData.Instance.AddUpGetPrizeStates[i]){
				prize.GetState = true;
			}else{
				prize.GetState = false;
			}
			
			// Only the row remembered in LocateItem starts highlighted; with LocateItem at -1 no
			// row does.
			if(PlayerStoreData.Instance.LocateItem!=-1 && i==PlayerStoreData.Instance.LocateItem){
				prize.Selection =true;
			}else{
				prize.Selection =false;
			}
			AddUpContents[i].GetComponent<PrizeItemInfo>().SettingItem(prize);
		}
	}
	
	/// <summary>
	/// Builds the reward list of one tier with the same classification as InstansItemList; claiming
	/// uses it, so rewards are re-read from static data rather than taken from AllChong.
	/// </summary>
	private List<ShouChongItem> InstansItemSingle(int gainIndex){
		List<ShouChongItemType> ItemTypeL = new List<ShouChongItemType>();
		List<DailyGainS1> gain =StaticGameData.SignRewardS.DailyGainS1;
		int forInt=-1;
		bool haveMoney = false;
		AddUpGiftInfo addGift = new AddUpGiftInfo();
		List<ShouChongItem> shouItem = new List<ShouChongItem>();
		// Both strings are split on single spaces and every id entry goes through int.Parse, so an
		// empty or non-numeric entry throws FormatException.
		string[] itemIdArr = gain[gainIndex].GainItemIDs.Split(new char[]{' '});
		string[] itemNumArr = gain[gainIndex].ItemNum.Split(new char[]{' '});
		int goldN = gain[gainIndex].GainGold;
		int dfiN = gain[gainIndex].GainMoney;
		int weaponID = gain[gainIndex].GainWeapon;
		haveMoney =false;
		// The first id and the weapon pick the leading reward: a first id of 4 or less with no
		// weapon adds the character unlock, a weapon id adds the weapon, and otherwise diamonds
		// lead and are not added again below.
		if(int.Parse(itemIdArr[0])-4<=0 && weaponID == 0){
			ItemTypeL.Add(ShouChongItemType.unLockChar);
		}else if(weaponID != 0){
			ItemTypeL.Add(ShouChongItemType.Weapon);
		}else if(weaponID == 0){
			ItemTypeL.Add(ShouChongItemType.diamond);
			haveMoney =true;
		}
		
		// Every id other than 4 becomes one item slot, in string order.
		for (int i = 0; i < itemIdArr.Length; i++) {
			if(int.Parse(itemIdArr[i])!=4){
				ItemTypeL.Add(ShouChongItemType.item);
			}
		}
		
		if(!haveMoney){
			ItemTypeL.Add(ShouChongItemType.diamond);
		}
		// Gold is always the last reward of the list.
		ItemTypeL.Add(ShouChongItemType.gold);
		
		forInt = -1;
		// Worked example: ids "4 7 9" with no weapon give unLockChar, item, item, diamond, gold;
		// the item cases move forInt to 0, step past the "4" to 1 (id 7), then to 2 (id 9). Ids "7
		// 9" give diamond, item, item, gold.
		for (int i = 0; i < ItemTypeL.Count; i++) {
			ShouChongItem item = null;
			switch(ItemTypeL[i])
			{
			case ShouChongItemType.Weapon:
				item = CreateItemWeapon(i,weaponID);
				break;
			case ShouChongItemType.diamond:
				item = CreateItemDiamond(i,dfiN);
				break;
			case ShouChongItemType.gold:
				item = CreateItemGold(i,goldN);
				break;
			case ShouChongItemType.item:
				forInt = forInt+1;
				if(itemIdArr[forInt].Equals("4") ){
					forInt= forInt+1;
				}
				item = CreateItems(i,forInt ,itemNumArr,itemIdArr);
				break;
			case ShouChongItemType.unLockChar:
				item = CreateItemChar(i,4);
				break;
			}
			shouItem.Add(item);
		}
		return shouItem;
	}
	
	/// <summary>
	/// Builds the gift lists of all tiers.
	/// </summary>
	private void InstansItemList(){
		// The type list is shared across tiers and cleared at the end of each iteration; without
		// that Clear a tier would inherit the previous tier's types.
		List<ShouChongItemType> ItemTypeL = new List<ShouChongItemType>();
		// Replaces any previous list, so ResetPanel rebuilds from scratch.
		AllChong= new List<AddUpGiftInfo>();
		
		List<DailyGainS1> gain =StaticGameData.SignRewardS.DailyGainS1;
	
		int forInt=-1;
		bool haveMoney = false;
		// One tier per DailyGainS1 entry, classified the same way as in InstansItemSingle.
		for (int i = 0; i < gain.Count; i++) {
			AddUpGiftInfo addGift = new AddUpGiftInfo();
			List<ShouChongItem> shouItem = new List<ShouChongItem>();
			string[] itemIdArr = gain[i].GainItemIDs.Split(new char[]{' '});
			string[] itemNumArr = gain[i].ItemNum.Split(new char[]{' '});
			int goldN = gain[i].GainGold;
			int dfiN = gain[i].GainMoney;
			int weaponID = gain[i].GainWeapon;
			haveMoney =false;
			if(int.Parse(itemIdArr[0])-4<=0 && weaponID == 0){
				ItemTypeL.Add(ShouChongItemType.unLockChar);
			}else if(weaponID != 0){
				ItemTypeL.Add(ShouChongItemType.Weapon);
			}else if(weaponID == 0){
				ItemTypeL.Add(ShouChongItemType.diamond);
				haveMoney =true;
			}
			
			for (int j = 0; j < itemIdArr.Length; j++) {
				if(int.Parse(itemIdArr[j])!=4){
					ItemTypeL.Add(ShouChongItemType.item);
				}
			}
			
			if(!haveMoney){
				ItemTypeL.Add(ShouChongItemType.diamond);
			}
			ItemTypeL.Add(ShouChongItemType.gold);
			
			// forInt restarts for each tier because it indexes that tier's own id and count
			// arrays.
			forInt = -1;
			for (int j = 0; j < ItemTypeL.Count; j++) {
				ShouChongItem item = null;
				switch(ItemTypeL[j])
				{
				case ShouChongItemType.Weapon:
					item = CreateItemWeapon(j,weaponID);
					break;
				case ShouChongItemType.diamond:
					item = CreateItemDiamond(j,dfiN);
					break;
				case ShouChongItemType.gold:
					item = CreateItemGold(j,goldN);
					break;
				case ShouChongItemType.item:
					forInt = forInt+1;
					if(itemIdArr[forInt].Equals("4") ){
						forInt= forInt+1;
					}
					item = CreateItems(j,forInt ,itemNumArr,itemIdArr);
					break;
				case ShouChongItemType.unLockChar:
					item = CreateItemChar(j,4);
					break;
				}
				shouItem.Add(item);
			}
			addGift.ShouChongItems =shouItem;
			AllChong.Add(addGift);
			ItemTypeL.Clear();
		}
		
	}
	
	
	/// <summary>
	/// Creates the item gold.
	/// </summary>
	/// <returns>The item gold.</returns>
	private ShouChongItem CreateItemGold(int index,int GoldNum){
		// The gold amount is stored as text; GetAllChongZhiItem parses it back into an int when
		// claiming.
		ShouChongItem item = new ShouChongItem{
			Id = index,
			ItemType = ShouChongItemType.gold,
			ShouChongTexture =this.GoldPic,
			ShouChongItemNum = GoldNum.ToString()
			
		};
		return item;
	}
	
	/// <summary>
	/// Creates the item diamond.
	/// </summary>
	/// <returns>The item diamond.</returns>
	private ShouChongItem CreateItemDiamond(int index,int DiamondNum){
		// Like the gold reward, the diamond amount is kept as text and parsed back on claim.
		ShouChongItem item = new ShouChongItem{
			Id = index,
			ItemType = ShouChongItemType.diamond,
			ShouChongTexture = this.DfiPic,
			ShouChongItemNum = DiamondNum.ToString()
		};
		return item;
	}
	
	/// <summary>
	/// Creates the item.
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="index">Index.</param>
	private ShouChongItem CreateItems(int index,int forindex,string[] itemNums,string[] itemPicIds){
		// forindex picks the id and the count from the tier's parallel arrays, so GainItemIDs and
		// ItemNum must list matching entries; the texture path is "Texture/Item/bg_" plus the id.
		ShouChongItem item = new ShouChongItem{
			Id = index,
			ItemId = int.Parse(itemPicIds[forindex]),
			ItemType = ShouChongItemType.item,
			ShouChongTexture = SceneTools.LoadResources("Texture/Item/bg_"+ itemPicIds[forindex]) as Texture,
			ShouChongItemNum = itemNums[forindex]
		};
		return item;
	}
	
	/// <summary>
	/// Creates the item weapon.
	/// </summary>
	/// <returns>The item weapon.</returns>
	/// <param name="index">Index.</param>
	/// <param name="WeaponID">Weapon I.</param>
	private ShouChongItem CreateItemWeapon(int index,int WeaponID){
		ShouChongItem item = new ShouChongItem();
		item.Id = index;
		item.ItemId = WeaponID;
		item.ItemType = ShouChongItemType.Weapon;
		// The texture name and the shown power, the first element of power, both come from the
		// weapon's static data; the count text is a label, not a number.
		string TextureName = StaticGameData.GetWeaponData(WeaponID).modelName;
		item.ShouChongTexture = SceneTools.LoadResources("Texture/Shop/bg_" + TextureName ) as Texture;
		item.ShouChongItemNum = StaticGameScripts.GetSceneScript("SignPanel").GetScript("ZhanDouLi")+ StaticGameData.GetWeaponData(WeaponID).power[0];
		
		return item;
	}
	
	/// <summary>
	/// Creates the item char.
	/// </summary>
	/// <returns>The item char.</returns>
	private ShouChongItem CreateItemChar(int index,int charId){
		// Uses a fixed texture and a localized unlock label joined from two script strings; ItemId
		// carries charId, which SyncUnLockHero reads when claiming.
		ShouChongItem item = new ShouChongItem{
			Id = index,
			ItemId = charId,
			ItemType = ShouChongItemType.unLockChar,
			ShouChongTexture = SceneTools.LoadResources("Texture/Task/bg_mission_6") as Texture,
			ShouChongItemNum =StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("ToUnlock")
				+ StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("CharName4")
			
		};
		return item;
	}
	
	/// <summary>
	/// 点击选中那个条目,点击选中包试显示
	/// </summary>
	/// <param name="clickId">Click identifier.</param>
	public void ShowClickIdGiftBag(int clickId){
		// total is the amount compared with thresholds: CumulaRecharge when it is positive and
		// above CumulaFinal, otherwise CumulaFinal. Recharge 30 with Final 10 gives 30; Recharge 0
		// with Final 10 gives 10.
		int total =0;
		// ClickID is stored before InitPanelItem because ChangeBtnState inside it reads ClickID.
		ClickID = clickId;
		this.InitPanelItem(AllChong[clickId]);
				
		if(PlayerStoreData.Instance.CumulaRecharge >0 && PlayerStoreData.Instance.CumulaFinal < PlayerStoreData.Instance.CumulaRecharge){
			total = PlayerStoreData.Instance.CumulaRecharge;
		}else{
			total = PlayerStoreData.Instance.CumulaFinal;
		}
		
		// Tier 0 becomes claimable once a first charge exists and total is positive, with no
		// threshold.
		if(clickId ==0 && PlayerStoreData.Instance.HasFirstCharge && total >0 && !PlayerStoreData.Instance.AddUpGetPrizeStates[0]){
			this.GetBtn.SetActive(true);
		}
		
		// Other tiers need total to reach the tier's CsConst.CommodityDiamondNum, the tier
		// unclaimed and its PrizeHaveOrNo flag set; total 50 against a threshold of 60 gives -10
		// and leaves the button as it was.
		if(total-CsConst.CommodityDiamondNum[clickId] >= 0 &&!PlayerStoreData.Instance.AddUpGetPrizeStates[clickId] && PlayerStoreData.Instance.PrizeHaveOrNo[clickId]){
			if(!PlayerStoreData.Instance.AddUpGetPrizeStates[clickId]){
				this.GetBtn.SetActive(true);
			}else{
				this.GetBtn.SetActive(false);
				UIEventListener.Get(this.btnGetGift).onClick = delegate {
				};
			}
		}
	}
	
	/// <summary>
	/// 进入充值之后的请求
	/// </summary>
	public void gotoRecharge(){
		
		// The handler branches on ShouChongGiftType: 0 opens the money purchase panel for the
		// first-charge gift, 1 claims that gift, and 2 only shows a message; any other value does
		// nothing.
		UIEventListener.Get(this.btnGetGift).onClick = delegate {
			if(PlayerStoreData.Instance.ShouChongGiftType ==0){
				GameData.buyTypeGlobal = BuyType.ShouChongGift;
				CommonFunction.showMoneyPurchasePanel(true);
			}else if(PlayerStoreData.Instance.ShouChongGiftType ==1){
				CommonFunction.GetShouChongGift();
			}else if(PlayerStoreData.Instance.ShouChongGiftType ==2){
				CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("HaveShouChong"),true,false,true);
				return;
			};
		};
	}
	
	/// <summary>
	/// 本条目之前充值,之后没有领取
	/// </summary>
	/// <param name="arrayId">Array identifier.</param>
	public void ShowHasNotRetivingGift(int arrayId){
		// Stores the tier before redrawing, for the same reason as in ShowClickIdGiftBag.
		ClickID = arrayId;
		InitPanelItem(AllChong[arrayId]);
	}
	
	/// <summary>
	/// Grants all rewards of the specified tier.
	/// </summary>
	/// <param name="index">Tier index.</param>
	public void GetAllChongZhiItem(int index){
		
		// Rewards are rebuilt from static data for this tier rather than taken from AllChong.
		List<ShouChongItem> shouItems = InstansItemSingle(index);
		
		for (int i = 0; i < shouItems.Count; i++) {
			switch(shouItems[i].ItemType)
            {
				case ShouChongItemType.Weapon:
					Debug.Log("同步 武器");
					SyncWeaponData(shouItems[i].ItemId);
				break;
				
				case ShouChongItemType.diamond:
					Debug.Log("同步 钻石");
					// Diamond and gold counts are stored as text, so they are parsed back here.
					SyncTokenData(int.Parse(shouItems[i].ShouChongItemNum),false);
				break;
				
				case ShouChongItemType.gold:
					Debug.Log("同步 金币");
					SyncTokenData(int.Parse(shouItems[i].ShouChongItemNum),true);
				break;
				
				case ShouChongItemType.item:
					Debug.Log("同步 道具");
					SyncItemData(shouItems[i]);
				break;
				
				case ShouChongItemType.unLockChar:
					Debug.Log("解锁 人物");
					SyncUnLockHero(shouItems[i].ItemId);
				break;
			} 
		}
		
		
		// The tier is marked claimed only after every reward has been applied; the accumulated
		// recharge then moves into CumulaFinal, the pending amount is reset to 0, and everything
		// is saved.
		PlayerStoreData.Instance.AddUpGetPrizeStates[index] = true;
		PlayerStoreData.Instance.PrizeHaveOrNo[index]= false;
		PlayerStoreData.Instance.CumulaFinal = PlayerStoreData.Instance.CumulaRecharge;
		PlayerStoreData.Instance.CumulaRecharge =0;
		PlayerStoreData.Instance.SaveData();
	}
	
	
	/// <summary>
	/// Checks the show add up panel.
	/// </summary>
	private void CheckShowAddUpPanel(){
		// Without a first charge, row 0 is highlighted; otherwise the row after the first
		// unclaimed index is, so a first unclaimed index of 1 highlights row 2 and AddUpContents
		// needs an entry at i+1.
		if(!PlayerStoreData.Instance.HasFirstCharge && !PlayerStoreData.Instance.HasFirstCharge){
				this.AddUpContents[0].GetComponent<PrizeItemInfo>().ChangeButtonState(0);
			return;
		}
		bool[] Gets = PlayerStoreData.Instance.AddUpGetPrizeStates;
		for (int i = 0; i < Gets.Length; i++) {
			if(!Gets[i]){
				this.AddUpContents[i+1].GetComponent<PrizeItemInfo>().ChangeButtonState(i+1);
				return;
			}
		}
	}
	
	/// <summary>
	/// Resets the panel.
	/// </summary>
	private void ResetPanel(){
		// Rebuilds AllChong first, then refreshes each row's text, claimed mark and selection from
		// PlayerStoreData.
		this.InstansItemList();
		this.InitPrizeToolBar();
	}
	
	/// <summary>
	/// Changes the state of the button.
	/// </summary>
	private void ChangeBtnState(){
		// The button is hidden for a claimed tier and shown for an unclaimed one.
		if(PlayerStoreData.Instance.PrizeHaveOrNo[ClickID] && PlayerStoreData.Instance.AddUpGetPrizeStates[ClickID]){
			
			this.GetBtn.SetActive(false);
		}else if(!PlayerStoreData.Instance.AddUpGetPrizeStates[ClickID]){
			
			this.GetBtn.SetActive(true);
		}else{
			this.GetBtn.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Syncs the item data.
	/// </summary>
	/// <param name="GetItem">Item to add.</param>
	private void SyncItemData(ShouChongItem GetItem) {
		Debug.Log("领取道具");
		// An item already owned gets the count added to its stack; otherwise BuyItem creates it
		// with that count. Either way SaveData runs for each item.
		if (PlayerStoreData.Instance.HasItem(GetItem.ItemId)) {
			PlayerStoreData.Instance.GetItem(GetItem.ItemId).number = PlayerStoreData.Instance.GetItem(GetItem.ItemId).number + int.Parse(GetItem.ShouChongItemNum);
			
		} else {
			PlayerStoreData.Instance.BuyItem(GetItem.ItemId,int.Parse(GetItem.ShouChongItemNum));
			
		}
		PlayerStoreData.Instance.SaveData();
	}
	
	/// <summary>
	/// Syncs the weapon data.
	/// </summary>
	/// <param name="WeaponID">Weapon I.</param>
	private void SyncWeaponData(int WeaponID){
		// Weapons already owned are skipped; nothing is saved here, because GetAllChongZhiItem
		// saves at the end.
		if(!PlayerStoreData.Instance.HasGun(WeaponID)){
			Debug.Log("领取武器");
			PlayerStoreData.Instance.BuyGun(WeaponID);
		}
	}
	
	/// <summary>
	/// Syncs the token data.
	/// </summary>
	/// <param name="Token">Token.</param>
	/// <param name="isGold">If set to <c>true</c> is gold.</param>
	private void SyncTokenData(int Token,bool isGold){
		if(isGold){
			// isGold picks whether Gold or Diamond grows, and the change is saved immediately.
			PlayerStoreData.Instance.Gold += Token;
		}else{
			PlayerStoreData.Instance.Diamond += Token;
		}
		
		PlayerStoreData.Instance.SaveData();
	}
	
	/// <summary>
	/// Syncs the un lock hero.
	/// </summary>
	/// <param name="charID">Char I.</param>
	private void SyncUnLockHero(int charID){
		Debug.Log(" SyncUnLockHero charID =" + charID);
		// charData is 0-based while character ids start at 1, so id 4 clears slot 3.
		PlayerStoreData.Instance.charData[charID - 1].isLocked = false;
		Counter.OnUnlockChar(charID); 

		// Unlocking character 4 also grants gun 51 when it is not yet owned.
		if(charID == 4 && !PlayerStoreData.Instance.HasGun(51)){
			PlayerStoreData.Instance.BuyGun(51);
		}
		PlayerStoreData.Instance.SaveData();
		
		// Refreshes the hero selection buttons only while that scene is loaded, since
		// SelectHeroModule.instance is used there.
		if (Application.loadedLevelName == "SelectHero") {
			SelectHeroModule.instance.UpdateFourHeroButton();
		}
	}
	
	/// <summary>
	/// Selecteds the event when click GET.
	/// </summary>
	public void SelectedEventWhenClickGET ()
	{
		if(PlayerStoreData.Instance.HasFirstCharge && !PlayerStoreData.Instance.HasFirstCharge){
			Debug.Log("进入 get  注册得到奖品的方法");
		}else{
			// Replaces the btnGetGift handler: a click despawns this panel's parent and spawns
			// ConversionPanel under FunctionPanelParent, renamed so it can be found by name, at z
			// -400 with unit scale.
			UIEventListener.Get(this.btnGetGift).onClick = delegate {
				
				GamePool.despawn(this.transform.parent.gameObject);
				Debug.Log("打开充值面板");
				
				
				GameObject RechargePanel = GamePool.spawn("FunctionPanel/ConversionPanel",true);
				RechargePanel.gameObject.name ="ConversionPanel";
				RechargePanel.transform.parent = GameObject.Find("FunctionPanelParent").transform;
				RechargePanel.transform.localPosition = new Vector3(0 ,0,-400);
				RechargePanel.transform.localScale = new Vector3(1f,1f,1f);
			};
		}
	}
	
	/// <summary>
	/// Closes the button click.
	/// </summary>
	/// <param name="button">Button.</param>
	private void CloseButtonClick(GameObject button) {
		// Despawns the parent object, the panel root, not this component's own object.
		CommonFunction.GoWorkRotateHero();
		// close the panel
		GamePool.despawn(this.transform.parent.gameObject);
	}
	
	/// <summary>
	/// Closes the add up chong zhi.
	/// </summary>
	public void CloseAddUpChongZhi(){
		// Same steps as CloseButtonClick, callable without a button.
		CommonFunction.GoWorkRotateHero();
		GamePool.despawn(this.transform.parent.gameObject);
	}
}
