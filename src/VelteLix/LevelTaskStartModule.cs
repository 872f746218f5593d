/*
 * Drives the panel shown before a level starts. It lists the map's tasks with rewards and
 * progress, recommends one usable weapon, and offers start, change-weapon and auto-fire buttons.
 * ShowStartTaskBattle gathers map, task and weapon data into a LevelTaskPanelData, keeps it in
 * _levelTask and hands it to ShowLevelTaskPanel. Changing weapon, buying and starting all end by
 * loading the "Loading" scene. Starting first waits for the view's hide-complete event.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	public class LevelTaskStartModule : MonoModuleInterface {
		
		Events _event;
		
		LevelTaskStartView _root;
		
		/// <summary>
		/// Progress labels, one per task slot; TaskMissionPics, PerfectPic, LevelMissionStrs,
		/// taskToken and TaskContents below use the same slot order.
		/// </summary>
		public List<UILabel> TaskNumbers;
		
		public List<UILabel> TaskTokenCount ;
		public List<UISprite> TaskMissionPics ;
		public List<UITexture> PerfectPic;
		public List<UILabel> LevelMissionStrs;
		public List<UITexture> taskToken;
		public List<GameObject> TaskContents;
		
		private int discountPrice;
		private ItemPackData discountItem;
		private WeaponData discountWeapon;
		private MapTaskData maptaskData;
		private List<TaskData> playertaskData;
		private List<MissionData> missionData;
		private ItemData SaleItem;
		private WeaponData SaleWeapon;
		private WeaponData TuiJianWeapon;
		private LevelTaskPanelData _levelTask;
		private SelectLevelEventHandle _selectLevelEventHandle;
		
		/// <summary>
		/// Task slots hidden by show(), kept so that hide() can re-enable them.
		/// </summary>
		private List<GameObject> TaskBouques = new List<GameObject>();
		
		private static LevelTaskStartModule _instance = null;
		
		/// <summary>
		/// 获取单例的引用
		/// </summary>
		/// <value>
		/// The instance.
		/// </value>
		public static LevelTaskStartModule instance {
			// Fetches the module registered under "LevelTaskStartView" on first use and
			// initializes it. OnDestroy resets the field, so a later access fetches it again.
			get{
				if(_instance == null) {
					_instance = ModuleManager.getModule("LevelTaskStartView", true) as LevelTaskStartModule;
					_instance.init();
				}
				return _instance;
			}
		}
		
		#region life method
		
		private void Start()
		{
			init();
		}
		
		/// <summary>
		/// 当前脚本销毁时执行的方法
		/// </summary>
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
			
			initWindow("LevelTaskStartView");
			_root = (LevelTaskStartView)view;
			_root.layer = MonoUIInterface.MiddleLayer;
			
			monoInit();
			Debug.Log("LevelTaskStartModule start");
			return true;
		}
		#endregion
		
		private void monoInit() {
			// The handler comes from a scene object named "SelectLevelEventHandle" and is later
			// attached to each LevelTaskPanelData.
			_selectLevelEventHandle = GameObject.Find("SelectLevelEventHandle").GetComponent<SelectLevelEventHandle>();
			
			_root.addEvent(_root.BtnCLOSE, Events.MOUSE_CLICK, closeClick);
			_root.addEvent(_root.BtnStart, Events.MOUSE_CLICK, LevelTaskStartClick);
			_root.addEvent(_root.Btn_Change, Events.MOUSE_CLICK, ChangeWUQIClick);
			_root.addEvent(_root.btnAutoFire, Events.MOUSE_CLICK, ImproveAutoFireClick);
		}
		/// <summary>
		/// 关闭
		/// </summary>
		/// <param name='evt'>
		/// Evt.
		/// </param>
		private void closeClick(Events evt){
			hide();
		}
		public override void show() {
			base.show();
			// Counts down from slot 3 to one past the number of mission pictures, hiding each
			// TaskContents entry and recording it. Example: with 2 pictures only i = 3 runs,
			// hiding TaskContents[2].
			for(int i = (3 - 0); i > TaskMissionPics.Count; i--) {
				GameObject asdf = TaskContents[i-1] as GameObject;
				TaskBouques.Add(asdf);
				asdf.SetActive(false);
			}
		}
		public override void hide()
		{
			base.hide();
			for(int i = 0; i < TaskBouques.Count; i++) {
				TaskBouques[i].SetActive(true);
			}
		}
		
		/// <summary>
		/// Improves the auto fire click.
		/// </summary>
		/// <param name='evt'>
		/// Evt.
		/// </param>
		private void ImproveAutoFireClick(Events evt){
			// Toggles the saved auto-fire flag and shows its check mark to match.
			if(PlayerStoreData.Instance.AutoFire){
				PlayerStoreData.Instance.AutoFire=false;
			}else{
				PlayerStoreData.Instance.AutoFire=true;
			}
			_root.Tu_AutoFire.gameObject.SetActive(PlayerStoreData.Instance.AutoFire);
		}
		/// <summary>
		/// Changes the WUQIC lick.
		/// </summary>
		/// <param name='evt'>
		/// Evt.
		/// </param>
		private void ChangeWUQIClick(Events evt){
			// If the player already owns the weapon, it is equipped and saved, the pooled main
			// player object is returned and the "Loading" scene loads. Otherwise the method falls
			// through to buying it.
			CommonFunction.gamePointHandle(GamePointState.CHANGE_GUN_COUNT);
			int tempId=_levelTask.TuiJianID;
			if(PlayerStoreData.Instance.HasGun(tempId)){ // 已拥有武器
				PlayerStoreData.Instance.SelectedChar.outfit.currentGunID=tempId;
				PlayerStoreData.Instance.SaveData();
				
				GameObject tempRole = CommonFunction.getMainPlayer(true);
				if(tempRole!=null){
					GamePool.despawn(tempRole);
				}
				
				SceneTools.LoadLevelAsync("Loading");
				
				return ;
			}
			
			buyXuanGuanTuiJianGun();
		}
		
		/// <summary>
		/// Uses the same pricing and charging rules as the recommendation popup, but for
		/// _levelTask.TuiJianID. When the balance is too low, it records BuyType.XuanGuanTuiJianGun
		/// in GameData.buyTypeGlobal before opening the top-up flow, with true meaning diamonds.
		/// </summary>
		public void buyXuanGuanTuiJianGun(){
			int tuijianGunId=_levelTask.TuiJianID;
			Debug.Log("tuijianGunId~~~~~~~~~~~~~~~~~~"+tuijianGunId);
			WeaponData wd = StaticGameData.GetWeaponData(tuijianGunId);
			if(wd == null)
				return ;
			
			WeaponPriceData weaponPriceData = checkWeaponUnlock(wd);
			Debug.Log("weaponPriceData~~~~~~~~~~~~~~~~~~"+weaponPriceData._buyType+"       "+weaponPriceData._buyPrice);
			
			if(weaponPriceData._buyType == 0){ // 金币
				if(PlayerStoreData.Instance.Gold >= weaponPriceData._buyPrice){
					// At least 1 is deducted, so a listed price of 0 still costs 1.
					PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponPriceData._buyPrice);
					
					giveXuanGuanTuiJianGun();
				}else{
					GameData.buyTypeGlobal=BuyType.XuanGuanTuiJianGun;
					CommonFunction.buyMoney(false);
				}
			}else{ // 钻石
				if(PlayerStoreData.Instance.Diamond >= weaponPriceData._buyPrice){
					PlayerStoreData.Instance.Diamond -= Mathf.Max(1,weaponPriceData._buyPrice);
					
					giveXuanGuanTuiJianGun();
				}else{
					GameData.buyTypeGlobal=BuyType.XuanGuanTuiJianGun;
					CommonFunction.buyMoney(true);
				}
			}
		}
		/// <summary>
		/// Grants, equips and saves the weapon, then goes straight to the "Loading" scene without
		/// hiding the panel.
		/// </summary>
		public void giveXuanGuanTuiJianGun(){
			int tuijianGunId=_levelTask.TuiJianID;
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
			SceneTools.LoadLevelAsync("Loading");
		}
		/// <summary>
		/// An unlocked weapon keeps its payType (0 gold, 1 diamond) and Price. While MaxLevel is
		/// below LevelLock, it costs ignoreLvPrice in diamonds.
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
		#region event handle
		
		private void LevelTaskStartClick(Events evt){
			
			Debug.Log("LevelTaskStartClick");
			// Subscribing before hide() means hideComplete runs once the hide finishes.
			// hideComplete unsubscribes itself, so one click loads only once.
			addEventListener(Events.VIEW_HIDE_COMPLETE, hideComplete);
			hide();
			
		}
		
		private void hideComplete(Events evt){
			
			removeEventListener(Events.VIEW_HIDE_COMPLETE, hideComplete);
			string tmpid=""+PlayerStoreData.Instance.CurrentID;
			// When returning from the "Shop" scene, the start counter and analytics events are
			// skipped and the level loads directly.
			if(GlobalPlayerInfo.instance.lastLevelName == "Shop"){
				LevelTask2ClickOK();//直接进入
				return ;
			}
			
			
			if(PlayerStoreData.Instance.IsMapAccessable (204) &&	GlobalPlayerInfo.instance.playedSceneCountSinceLastPromote % 2==0) {
				
			}
			
			// Counted and reported only for starts that did not come from the shop.
			PlayerStoreData.Instance.EnterStartCount++;
			
			if(_levelTask!=null){
				CommonFunction.gamePointHandle(GamePointState.ENTER_SENCE_LIST, _levelTask.LevelTaskTitle);
			}
			
			if(PlayerStoreData.Instance.AutoFire){
				CommonFunction.gamePointHandle(GamePointState.AUTO_FIRE_YES);
			}else{
				CommonFunction.gamePointHandle(GamePointState.AUTO_FIRE_NO);
				
			}
			
			SceneTools.LoadLevelAsync("Loading");
		}
		private void LevelTask2ClickOK(){
			SceneTools.LoadLevelAsync("Loading");
		}
		
		#endregion
		
		/// <summary>
		/// Shows the panel, refreshes the promotion picks, sets the next scene and the current map,
		/// then builds the task data for mapID. Example: mapID 204 selects SceneDatas index 204 /
		/// 100 - 1 = 1.
		/// </summary>
		public void ShowStartTaskBattle(int mapID){
	    		Debug.Log ("ShowStartTaskBattle");
				show();
	    		_root.Tu_AutoFire.gameObject.SetActive(PlayerStoreData.Instance.AutoFire);
	    		GetPromoteItem();
	    		
				GlobalPlayerInfo globalInfo = GlobalPlayerInfo.instance;
				globalInfo.nextLevelName = StaticGameData.SceneDatas[(mapID / 100) - 1].sceneName;
				globalInfo.currentMapID = mapID;
	    		
	    		TaskModule.Instance.GetDataByScene(mapID, out maptaskData, out playertaskData, out missionData);
	    		
	    		//物品推荐,枪支杀伤力
	    		int[] recommItems=StaticGameData.GetMapData(GlobalPlayerInfo.instance.currentMapID).Recommend;
	    		
	    		List<WeaponData> validRecommGun = new List<WeaponData>();
	    		// Keeps only the recommended weapon ids for which CanUseGun(i, 0) holds.
	    		foreach(int i in recommItems){
	    			if(PlayerStoreData.Instance.CanUseGun(i, 0)){
	    				validRecommGun.Add(StaticGameData.GetWeaponData(i));
	    			}
	    		}
	    		
	    		LevelTaskPanelData levelTask = new LevelTaskPanelData();
	    		//推荐枪支
	    		int _index = Random.Range(0, validRecommGun.Count);
	    		WeaponData recommenWeaponData = null;
	    		if(validRecommGun.Count > 0)
	    			recommenWeaponData=validRecommGun[_index];
	    		else{
	    			recommenWeaponData=StaticGameData.GetWeaponData(72);//1号枪
	    			Debug.Log("推荐武器为零======validRecommGun count <= 0; Count:"+validRecommGun.Count+" recommendGunList:"+recommItems.Length);
	    		}
	    		levelTask.weaponData=recommenWeaponData;
	    		levelTask.TuiJianID=recommenWeaponData.id;
	    		levelTask.TuiJianWuQi="bg_"+recommenWeaponData.modelName;
	    		// Shows the localized "GunPower" label followed by power[0], while the popup shows
	    		// power[1].
	    		levelTask.TuijianWuQiStr=StaticGameScripts.GetSceneScript("Shop").GetScript("GunPower")+":"+recommenWeaponData.power[0];
	    		levelTask.TuijianCategory=ShopCategory.Weapon;
	    		levelTask.PanelSelf=this.gameObject;
	    		levelTask.LevelTaskTitle=maptaskData.MissionTitle;
	    		//以下获取任务集合
	    		levelTask.TaskDes=maptaskData.MissionDescribe;
	    		
	    		levelTask.TaskTokenCount=currMapTaskTokenCount(missionData);
	    		levelTask.TaskMissionPics=currMapTaskTaskMissionPics(missionData);
	    		levelTask.PerfectPicShow=currMapPerfectPicShow(playertaskData);
	    		levelTask.LevelMissionStrs=currMapLevelMissionStrs(missionData);
	    		levelTask.TaskNumbers=currMapTaskNumbers(playertaskData, missionData);
	    		_levelTask=levelTask;
	    		// Stored so the change-weapon and buy handlers read the recommended id from this
	    		// data.
	    		_levelTask.selectLevelEventHandle=_selectLevelEventHandle;
				ShowLevelTaskPanel(levelTask);
	    	}
	    	/// <summary>
	    	/// Fills labels and per-slot widgets from the panel data. Each loop runs over the
	    	/// data's list count, so the inspector lists need at least that many slots.
	    	/// </summary>
	    	private void ShowLevelTaskPanel (LevelTaskPanelData LevelTaskPanelInf) { 
			_root.TaskDes.text=LevelTaskPanelInf.TaskDes;
			_root.LevelTaskTitle.text=LevelTaskPanelInf.LevelTaskTitle;
			
			_root.TaskMission.text=LevelTaskPanelInf.TaskMission;
			_root.TuiJianUse.text=LevelTaskPanelInf.TuiJianUse;
			_root.ChangeStr.text=LevelTaskPanelInf.ChangeStr;
			
			for (int i = 0; i < LevelTaskPanelInf.TaskTokenCount.Count; i++) {
				TaskTokenCount[i].text=LevelTaskPanelInf.TaskTokenCount[i];
			}
			
			for(int i = 0; i < LevelTaskPanelInf.TaskMissionPics.Count; i++) {
				TaskMissionPics[i].spriteName = LevelTaskPanelInf.TaskMissionPics[i];
			}
			
			// A finished task hides its progress label; the completion picture is switched on in
			// the next loop.
			for (int i = 0; i < LevelTaskPanelInf.TaskNumbers.Count; i++) { 
				TaskNumbers[i].text = LevelTaskPanelInf.TaskNumbers[i];
				TaskNumbers[i].gameObject.SetActive (!LevelTaskPanelInf.PerfectPicShow[i]);
				TaskContents[i].gameObject.SetActive(!LevelTaskPanelInf.PerfectPicShow[i]);
				Debug.Log("======="+!LevelTaskPanelInf.PerfectPicShow[i]+" "+LevelTaskPanelInf.TaskNumbers.Count);
			}
			
			for(int i = 0; i < LevelTaskPanelInf.PerfectPicShow.Count; i++) {
				PerfectPic[i].gameObject.SetActive (LevelTaskPanelInf.PerfectPicShow[i]);
			}
			
			for(int i = 0; i < LevelTaskPanelInf.LevelMissionStrs.Count; i++) {
				LevelMissionStrs[i].text = LevelTaskPanelInf.LevelMissionStrs[i];
			}
			
			for (int i = 0; i < taskToken.Count; i++) { 
				taskToken[i].mainTexture = LevelTaskPanelInf.taskToken[i];
			}
			
			// Runs after the loops above, so it sets the final state of each slot: active for
			// every slot that has a task, inactive beyond the task count.
			for(int i = 0; i < TaskContents.Count; i++) {
				if(i >= LevelTaskPanelInf.TaskNumbers.Count) {
					TaskContents[i].gameObject.SetActive (false);
				} else {
					TaskContents[i].gameObject.SetActive (true);
				}
			}
			
			
			_root.Tu_TuiJianWuqi.spriteName = LevelTaskPanelInf.TuiJianWuQi;
			_root.Tu_TuiJianWuqi.MakePixelPerfect();
			_root.Lab_TuiJianWuqiStr.text=LevelTaskPanelInf.TuijianWuQiStr;
			show();
		}
		/**
		 * 获取推荐物品
		 * */
		private void GetPromoteItem() {
		    SaleWeapon = null;
		    SaleItem = null;
		    GlobalPlayerInfo globalInfo=GlobalPlayerInfo.instance;
		    List<WeaponData> weaponDataForCharacter = StaticGameData.GetCharacterWeaponData(globalInfo.SelectedCharID);
		    Debug.Log("~~~~~weapon level 4 ~~~~~~");
		    foreach (var weapon in weaponDataForCharacter) {
		    	if(weapon.onSale==0)
		    		continue;
			    if (!PlayerStoreData.Instance.HasGun(weapon.id)) {
			      CharacterArmData armedWeapon = PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
			      Debug.Log("weapon:"+weapon+" armedWeapon:"+armedWeapon+" currentGunID:"+PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
			      if (weapon.power[0] <= StaticGameData.GetWeaponData(armedWeapon.id).power[armedWeapon.grade]) {
			        continue;
			      }
					if(weapon.LevelLock - PlayerStoreData.Instance.Level > 5)continue;
			        SaleWeapon = weapon;
			        break;
			    }
		    }
		    List<ItemData> salesItemDatas = new List<ItemData>();
		    foreach(var itemData in StaticGameData.ItemList){
			   	if(itemData.onSale == 1){
			        	salesItemDatas.Add(itemData);
			      }
			 }
		    if(salesItemDatas.Count > 0)
		    	SaleItem = salesItemDatas[UnityEngine.Random.Range(0, salesItemDatas.Count)];
	  	}
	  	
	    /// <summary>
	    /// GainGold of each mission as text, in mission order.
	    /// </summary>
	    private List<string> currMapTaskTokenCount (List<MissionData> missionData1) {
			List<string> TaskTokenCount = new List<string>();
			for (int i = 0; i < missionData1.Count; i++) {
		    		TaskTokenCount.Add(missionData1[i].GainGold.ToString());
		    }
			return TaskTokenCount;
		}
		
		private List<string> currMapTaskTaskMissionPics (List<MissionData> missionData1) {
			List<string> TaskMissionPics = new List<string>();
			for (int i = 0; i < missionData1.Count; i++) {
				string pic="bg_mission_"+missionData1[i].Image;
		    		TaskMissionPics.Add(pic);
		    }
			return TaskMissionPics;
		}
		
		/// <summary>
		/// True for each player task in TaskState.Finished, false otherwise.
		/// </summary>
		private List<bool> currMapPerfectPicShow (List<TaskData> playertaskData1) {
			List<bool> PerfectPicShow = new List<bool>();
			for (int i = 0; i < playertaskData1.Count; i++) {
		    if (playertaskData1[i].State == TaskState.Finished) {
		      PerfectPicShow.Add(true);
		    }
		    else {
		      PerfectPicShow.Add(false);
		    }
		    }
			return PerfectPicShow;
		}
		
		/**
		 * 任务内容
		 * */
		private List<string> currMapLevelMissionStrs (List<MissionData> missionData1) {
			List<string> LevelMissionStrs = new List<string>();
			for (int i = 0; i < missionData1.Count; i++) {
				Debug.Log("~~~~~~~~~~~~~currMapLevelMissionStrs:"+missionData1[i].Des);
				LevelMissionStrs.Add(missionData1[i].Des);
		    }
			return LevelMissionStrs;
		}
		
		/// <summary>
		/// Builds "progress/target" text from the player task's Arg and the mission's ObjValue2,
		/// for example "3/10". It indexes playertaskData1 by mission index, so that list must be at
		/// least as long as missionData1.
		/// </summary>
		private List<string> currMapTaskNumbers (List<TaskData> playertaskData1, List<MissionData> missionData1) {
			List<string> TaskNumbers = new List<string>();
			for (int i = 0; i < missionData1.Count; i++) {
				string str =  playertaskData1[i].Arg + "/" + missionData1[i].ObjValue2;
		    		TaskNumbers.Add(str);
		    }
			return TaskNumbers;
		}
		
	}

}
