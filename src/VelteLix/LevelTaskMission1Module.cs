/*
 * Shows a popup that recommends one weapon and lets the player buy it with gold or diamonds.
 * TuiJianWeaponLevelMission builds a LevelTaskMission1Data, stores the weapon id in
 * GameData.tuijianGunId and passes the data to ShowLevelTaskMission1, which fills the view. The
 * buy button later reads that same global id to price, charge and equip the weapon. After a
 * purchase or close, the popup hides and can reopen the LevelTaskStartModule panel for the current
 * map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix{
	
	public  class LevelTaskMission1Module : MonoModuleInterface
	{
		Events _event;
		LevelTaskMission1View _root;
		
		/// <summary>
		/// Digit sprites for the damage bonus, indexed from the leftmost digit; showShaShangLi uses
		/// up to five of them.
		/// </summary>
		public List<UISprite> ShaShangLiNumbers;
	
		private static LevelTaskMission1Module _instance = null;
	
		/**
	    * @description 获取单例的引用 
	    * @param 
	    * @return access instance
	    */
		public static LevelTaskMission1Module instance {
			// Fetches the module registered under "LevelTaskMission1View" from ModuleManager on
			// first use and initializes it. OnDestroy clears the field, so the next access fetches
			// it again.
			get{
				if(_instance == null) {
					_instance = ModuleManager.getModule("LevelTaskMission1View", true) as LevelTaskMission1Module;
					_instance.init();
				}
				return _instance;
			}
		}
		
		public LevelTaskMission1Module() {
		
		}
		
		private void Start()
		{
			init();
		}
	
		protected override void OnDestroy()
		{
			base.OnDestroy();
			_instance = null;
		}
		
		protected override bool init()
		{
			if (!base.init()) {
					return false;
			}
			
			initWindow("LevelTaskMission1View");
			_root = (LevelTaskMission1View)view;
			_root.layer = MonoUIInterface.MiddleLayer;
	
			monoInit();
			Debug.Log("LevelTaskMission1Module start");
			return true;
		}
		
		private void monoInit() {
			_root.addEvent(_root.btnClose, Events.MOUSE_CLICK, closeClick);
			_root.addEvent(_root.btnBuyItem, Events.MOUSE_CLICK, buyGunClick);
		}
		
		private void buyGunClick(Events evt){
			Debug.Log("购买枪支~~~~~~~~~~~~~~");
			
			LevelTaskBuyItem();
		}
		/// <summary>
		/// Prices the weapon stored in GameData.tuijianGunId through checkWeaponUnlock and charges
		/// the matching currency; an unknown id ends the call silently. When the balance is too
		/// low, it records BuyType.Weapon in GameData.buyTypeGlobal and opens the top-up flow
		/// through CommonFunction.buyMoney, passing true for diamonds.
		/// </summary>
		public void LevelTaskBuyItem(){
			int tuijianGunId=GameData.tuijianGunId;
			Debug.Log("tuijianGunId~~~~~~~~~~~~~~~~~~"+tuijianGunId);
			WeaponData wd = StaticGameData.GetWeaponData(tuijianGunId);
			if(wd == null)
				return ;
			
			WeaponPriceData weaponPriceData = checkWeaponUnlock(wd);
			Debug.Log("weaponPriceData~~~~~~~~~~~~~~~~~~"+weaponPriceData._buyType+"       "+weaponPriceData._buyPrice);
			
			if(weaponPriceData._buyType == 0){ // 金币
				if(PlayerStoreData.Instance.Gold >= weaponPriceData._buyPrice){
					// At least 1 is deducted, so a listed price of 0 still costs 1 coin.
					PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponPriceData._buyPrice);
					
					giveGun();
				}else{
					GameData.buyTypeGlobal=BuyType.Weapon;
					CommonFunction.buyMoney(false);
				}
			}else{ // 钻石
				if(PlayerStoreData.Instance.Diamond >= weaponPriceData._buyPrice){
					PlayerStoreData.Instance.Diamond -= Mathf.Max(1,weaponPriceData._buyPrice);
					
					giveGun();
				}else{
					GameData.buyTypeGlobal=BuyType.Weapon;
					CommonFunction.buyMoney(true);
				}
			}
		}
		/// <summary>
		/// An unlocked weapon uses its own payType (0 gold, 1 diamond) and Price. Below the level
		/// lock it is priced in diamonds at ignoreLvPrice. Example: LevelLock 10 with MaxLevel 7
		/// gives type 1 at ignoreLvPrice.
		/// </summary>
		private WeaponPriceData checkWeaponUnlock(WeaponData weaponData){
			WeaponPriceData weaponPriceData = new WeaponPriceData();
			if(PlayerStoreData.Instance.MaxLevel >= weaponData.LevelLock){ // 达到解锁要求
				weaponPriceData._buyType = weaponData.payType;//1钻石0金币
				weaponPriceData._buyPrice = weaponData.Price;
			}else{
				weaponPriceData._buyType = 1;
				weaponPriceData._buyPrice = weaponData.ignoreLvPrice;
			}
			return weaponPriceData;
		}
		/// <summary>
		/// Grants, equips and saves the weapon, then returns the pooled main player object and
		/// hides the popup.
		/// </summary>
		public void giveGun(){
			int tuijianGunId=GameData.tuijianGunId;
			Debug.Log("购买武器 start~:"+tuijianGunId);
			PlayerStoreData.Instance.BuyGun(tuijianGunId);
			PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = tuijianGunId;
			
			Counter.OnGetWeapon();
			Debug.Log("购买武器 end~");
			PlayerStoreData.Instance.SaveData();
			
			GameObject tempRole = CommonFunction.getMainPlayer(true);
			if(tempRole!=null){
				GamePool.despawn(tempRole);
			}
			
			GameData.enterGuanQia=false;
			Debug.Log("购买武器成功，关闭改对话框~");
			hide();
			
			// The start-task panel reopens only when the purchase came from a fight click. The
			// flag is cleared first, so this happens once.
			if(GameData.isFightClick){
				GameData.isFightClick=false;
				LevelTaskStartModule.instance.ShowStartTaskBattle(GlobalPlayerInfo.instance.currentMapID);
			}
		}
		
		private void closeClick(Events evt){
			hide();
			
			LevelTaskStartModule.instance.ShowStartTaskBattle(GlobalPlayerInfo.instance.currentMapID);
		}
		
		public override void show()
		{
			base.show();
			
		}
		
		public override void hide()
		{
			base.hide();
			
		}
		
		/// <summary>
		/// Copies each data field into its widget, draws the damage digits from ShaShangValue1 and
		/// renders the selected character holding GameData.tuijianGunId, so that id must be set
		/// before this call.
		/// </summary>
		public void ShowLevelTaskMission1(LevelTaskMission1Data taskMission1)
		{
			Debug.Log ("ShowLevelTaskMission1");
			
			_root.BigTitle1.text = taskMission1.BigTitle1;
			_root.btnSureStr1.text = taskMission1.BtnSureStr1;
			_root.ShaShangLi1.text = taskMission1.ShaShangLi1;
			
			_root.ShaShangValue1.text = taskMission1.ShaShangValue1;
			_root.TokenCount1.text = taskMission1.TokenCount1;
			_root.ItemDseName.text = taskMission1.ItemDseName;
			_root.ItemDes1.text = taskMission1.ItemDes1;
			
			_root.TuiGuangItemPic1.spriteName = taskMission1.TuiGuangItemPic1;
			_root.TuiGuangItemPic1.MakePixelPerfect();
			
			_root.TokenPic1.mainTexture = taskMission1.TokenPic1;
			
			showShaShangLi(_root.ShaShangValue1.text);
			CommonFunction.ShowRenderTextureRole(PlayerStoreData.Instance.selectedCharID,GameData.tuijianGunId,true,0);
			
			show();
		}
		
		/// <summary>
		/// Drops the first character (the "+" added in TuiJianWeaponLevelMission), hides digit
		/// slots past the string length and sets the rest to "&lt;digit&gt;_1" sprites. Example:
		/// "+350" becomes "350"; slots 3 and 4 are hidden and slots 0 to 2 get "3_1", "5_1", "0_1".
		/// </summary>
		private void showShaShangLi(string num) {
			string str2 = num.Substring(1, num.Length - 1);
			Debug.Log("~~~~~~~杀伤力:"+str2);
			for (int i = str2.Length; i < 5; i++) {
					ShaShangLiNumbers[i].gameObject.SetActive(false);
			}
			string str = string.Empty;
			for (int i = 0; i < str2.Length; i++) {
					str = str2.Substring(i, 1);
					ShaShangLiNumbers[i].spriteName = str + "_1";
					ShaShangLiNumbers[i].gameObject.SetActive(true);
			}
		}
		
		public void testMethod () {
		}
		
		public void TuiJianWeaponLevelMission (WeaponData TuiJianWeapon) {
			Debug.Log("枪支名称3");
			LevelTaskMission1Data mission1 = new LevelTaskMission1Data();
			mission1.TuijianID = TuiJianWeapon.id;
			mission1.ShopCategory = ShopCategory.Weapon;
			mission1.ShaShangValue1 = "+"+TuiJianWeapon.power[1].ToString();
			Debug.Log("mission1.ShaShangValue1 ="+mission1.ShaShangValue1);
			mission1.TokenCount1 = initWeaponPrice(TuiJianWeapon);
			mission1.ItemDseName = TuiJianWeapon.WeaponName;
			mission1.ItemDes1 = TuiJianWeapon.WeaponDescribe;
			Debug.Log("枪支名称："+TuiJianWeapon.modelName);
			mission1.TuiGuangItemPic1 = "bg_"+TuiJianWeapon.modelName;
			
			// Stored globally because LevelTaskBuyItem, giveGun and ShowLevelTaskMission1 all read
			// this value.
			GameData.tuijianGunId=TuiJianWeapon.id;
			Debug.Log("推荐枪支id："+GameData.tuijianGunId);
			ShowLevelTaskMission1(mission1);
			Debug.Log("枪支名称4");
		}
		/// <summary>
		/// Uses the same unlock condition as checkWeaponUnlock, so the shown price matches the
		/// amount charged.
		/// </summary>
		private string initWeaponPrice(WeaponData weaponData){
			if(weaponData.LevelLock > PlayerStoreData.Instance.MaxLevel){ // 未达到解锁要求
				return weaponData.ignoreLvPrice.ToString();
			}else{
					return weaponData.Price.ToString();
			}
		}
	}

}
