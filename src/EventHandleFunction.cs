/*
 * Drives the menu buttons and popups around hero selection. Each handler either opens a UI panel
 * through InstantiateFunctionPanel, or shows a loading panel, keeps GlobalData alive and loads
 * another scene. InstantiateFunctionPanel first turns off hero rotation, then reuses a registered
 * module or spawns a pooled prefab under the UI camera. Start registers this component in
 * GameData.eventHandleFunction, which the static login-gift callback and several close handlers
 * call back into, and then queues either the activity gift panel or the login gift. Shared flags
 * in GameData and PlayerStoreData decide which panel appears and keep one-shot popups from
 * repeating. Close handlers turn rotation back on with SetActiveRotate(true).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

public class EventHandleFunction : MonoBehaviour 
{	
	
	private GameObject BuyToken;
	/// <summary>
	/// Set in Start when the sign-in reward is due; while true, Update keeps requesting
	/// FlashInterval so the gift button alternates textures.
	/// </summary>
	private bool isFlash = false;
	protected BattleSceneManager sceneManager;
	/// <summary>
	/// Gift button and its two textures, looked up and loaded in Start and swapped by
	/// FlashInterval.
	/// </summary>
	GameObject Giftbtn;
	Texture Normal;
	Texture press;
	/// <summary>
	/// Flash counter; its parity chooses which texture FlashInterval shows.
	/// </summary>
	int n=0;
	
	/// <summary>
	/// Lazily caches the BattleSceneManager component. It returns null whenever no object of that
	/// name exists, so callers such as NotEnoughCloseClick must null-check it.
	/// </summary>
	protected BattleSceneManager SceneManager {
		get {
			if( GameObject.Find("BattleSceneManager")== null )
				return null;
			
			if( !sceneManager ) {
				sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>() as BattleSceneManager;
			}
			
			return sceneManager;
		}
	}

	private string CurrName ;
		
	GlobalPlayerInfo globalPlayer;
	/// <summary>
	/// Last spawned name panel; ShowPlayerName despawns it before spawning another, so only one
	/// copy is kept.
	/// </summary>
	private GameObject PlayerNamePanelClone;
	
	// Use this for initialization
	void Start () 
	{
		// Forces single-mission mode on entry; GoEndLess switches it to endless only when the
		// player actually starts that mode.
		globalPlayer = GlobalPlayerInfo.instance;
		globalPlayer.currentGameMode = GameMode.SingleMission;
		// Registering before the tasks below are queued lets the static ShowLoginGiftMethod reach
		// this instance through GameData.
		VelteLix.GameData.eventHandleFunction = this;
		CurrName = string.Empty;
		
		Giftbtn = GameObject.Find("GiftBack");
		Normal = SceneTools.LoadResources("Texture/Achievement/bg_sign") as Texture;
		press = SceneTools.LoadResources("Texture/Achievement/bg_sign_2") as Texture;
		BuyToken = SceneTools.LoadResources("FunctionPanel/BuyTokenItemPanel") as GameObject;
		
		isFlash = false;

		// Reward is due when no sign time is stored, or per the day/hour rule in
		// CheckTimeForReward; network or parse failures leave the flash off.
		if(CheckTimeForReward())
		{
			isFlash = true;
		}//登入的时候
		
		DateTime activityEndTime = DateTime.Parse(GameConstants.ActivityEndDate);
		// The activity popup is chosen only before the configured end date, on a fresh entry
		// (empty lastLevelName) and outside map 6601; otherwise the login gift task is queued
		// instead.
		if(DateTime.Now<activityEndTime && GlobalPlayerInfo.instance.lastLevelName == string.Empty && GlobalPlayerInfo.instance.currentMapID != 6601){
			BatchManager.instance.addTask(null,ActivityMethod,1,true);
		}else{
			BatchManager.instance.addTask(null,ShowLoginGiftMethod,1,true);
		}
	}
	
	void Update()
	{
		// While the flag stays set, this requests FlashInterval on every frame.
		if(isFlash)
		{
			Invoke("FlashInterval",0.5f);
		}	
	}

	private void ActivityMethod(Events evt){
		// activityGiftPanel is a one-shot guard, so the hero gift cascade opens only the first
		// time the task runs.
		if(!GameData.activityGiftPanel){
			GameData.activityGiftPanel = true;
			checkAlertHeroGiftPanel(true);
		}
	}

	/// <summary>
	/// Static so it can be queued as a task; it reaches the instance only through
	/// GameData.eventHandleFunction. Returning from SelectLevel skips the gift, and recvGiftWin
	/// stops it from opening twice.
	/// </summary>
	private static void ShowLoginGiftMethod(Events evt){
		Debug.Log("弹出登录奖励对话框:"+GlobalPlayerInfo.instance.nextLevelName);
		if(GlobalPlayerInfo.instance.lastLevelName == "SelectLevel"){
			return;
		}
		if(PlayerStoreData.Instance.checkGetGift() && GameData.eventHandleFunction != null && !GameData.recvGiftWin){
			GameData.eventHandleFunction.GiftBagClick();
			GameData.recvGiftWin = true;
		}
	}
	
	IEnumerator FlashInterval()
	{
		n++;
		// Even counts show the pressed texture and odd counts the normal one, e.g. n=1 gives
		// Normal and n=2 gives press.
		if(n%2==0)
		{
			Giftbtn.GetComponentInChildren<UITexture>().mainTexture = press;
		}else{
			Giftbtn.GetComponentInChildren<UITexture>().mainTexture = Normal;
		}
		yield return null;
	}
	
	private void SettingPanelClick()
	{
		if(GameData.eventHandleFunction == null)
		{
			GameData.eventHandleFunction = this;
		}
		InstantiateFunctionPanel("SettingMonoView");
	}
	/// <summary>
	/// Closing the hero gift re-enables rotation and despawns the panel root two levels above the
	/// button's parent. On map 6601 nothing follows; otherwise the next popup is either the
	/// recharge-rebate panel (one-shot heroGiftPanelFlag) or the daily sign-in, under the same
	/// recvGiftWin guard as ShowLoginGiftMethod.
	/// </summary>
	private void CloseHeroGiftPanelClick(GameObject panelGo)
	{
		Debug.Log("CloseHeroGiftPanelClick:"+panelGo.name);
		GameData.eventHandleFunction.SetActiveRotate(true);
		GamePool.despawn(panelGo.gameObject.transform.parent.gameObject.transform.parent.gameObject);
		if(GlobalPlayerInfo.instance.currentMapID == 6601){
			return;
		}
		if(GameData.heroGiftPanelFlag)
		{
			GameData.heroGiftPanelFlag = false;
			ChongZhiFanLiPanel();
		}else if(GlobalPlayerInfo.instance.lastLevelName == string.Empty && PlayerStoreData.Instance.checkGetGift() && GameData.eventHandleFunction != null && !GameData.recvGiftWin){
			GameData.eventHandleFunction.GiftBagClick();
			GameData.recvGiftWin = true;
		}
	}
	
	public void ExclusiveGiftClick ()
	{
		SetActiveRotate (false);
		CommonFunction.gamePointHandle(GamePointState.GIFT_COUNT);
		GameData.isDailyGift = false;
		InstantiateFunctionPanel("ExclusiveGiftView");
	}
	
	private void DuiHuanMaClick()
	{
		if(GameData.eventHandleFunction == null)
		{
			GameData.eventHandleFunction = this;
		}
		SetActiveRotate(false);
		// Once the redemption gift has been claimed, only a message is shown and the code panel is
		// not opened.
		if(PlayerStoreData.Instance.haveDuiHuanGift){
			CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorOne"),true,false,true);
			return;
		}
		InstantiateFunctionPanel("DuiHuanMaView");
	}
	
	private void testLoadScence()
	{
		Debug.Log("testLoadScence");
		if(GameData.eventHandleFunction == null)
		{
			GameData.eventHandleFunction = this;
		}
		InstantiateFunctionPanel("DownLoadTestPanel");
	}
	
	public void GiftBagClick()
	{
		CommonFunction.gamePointHandle(GamePointState.GIFT_COUNT);
		InstantiateFunctionPanel("DailySignView");
	}
	
	public void DayGiftClick ()
	{
		SetActiveRotate (false);
		CommonFunction.gamePointHandle(GamePointState.GIFT_COUNT);
		GameData.isDailyGift = false;
		// The sign panel is reused here with its login button hidden.
		GameObject newPane = InstantiateFunctionPanel("MasterSignPanel");
		GameObject go = GameObjectUtil.findChild(newPane,"btn_Login");
		GameObjectUtil.hide(go);
	}

	private void AchieveClick()
	{
		CommonFunction.gamePointHandle(GamePointState.ACHIEVEMENT_COUNT);
		InstantiateFunctionPanel("AchievementView");
	}
	
	private void SelectHeroWheelClick()
	{
		CommonFunction.gamePointHandle(GamePointState.LUCKY_CHEEL_COUNT);
		InstansLoadingPreFab();
		// lastLevelName records where to return; WheelGoBack loads exactly this scene name.
		GlobalPlayerInfo.instance.lastLevelName = "SelectHero";
		// Keeping GlobalData across the async load preserves shared player data; the same step
		// precedes every scene change in this class except selectLevelShopClick, which keeps the
		// main player instead.
		DontDestroyOnLoad(GameObject.Find("GlobalData"));
		Application.LoadLevelAsync("LuckyWheel");
	}
	
	private void SelectLevelWheelClick()
	{
		Resources.UnloadUnusedAssets();
		InstansLoadingPreFab();
		// With lastLevelName set to SelectLevel, ShowLoginGiftMethod skips the login gift when
		// this scene is entered again.
		GlobalPlayerInfo.instance.lastLevelName = "SelectLevel";
		//设置游戏全局数据不被卸载
		DontDestroyOnLoad(GameObject.Find("GlobalData"));
		Application.LoadLevelAsync("LuckyWheel");
	}
	
	
	
	/// <summary>
	/// Both online branches end in ShowRankingList, which checks reachability again and queries the
	/// server itself, so a non-empty nickname leads to two queries. Offline shows the no-network
	/// message.
	/// </summary>
	public void RankingList()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Debug.Log("联网+玩家昵称："+PlayerStoreData.Instance.nickName);
				if(PlayerStoreData.Instance.nickName != string.Empty)
				{
					Debug.Log("开始查询服务器排行榜！！");
					RankListManager.instance.QureyRankToServer();
					ShowRankingList();
				}
				else
				{
					ShowRankingList();
				}
		}
		else {
			CommonFunction.pushMessage (StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"),true,false,true);
			Debug.Log("没联网");
		}
	}	
	
	private void dailyTaskClick()
	{
		CommonFunction.gamePointHandle(GamePointState.DAILY_TASK_COUNT);
		if(PlayerStoreData.Instance.isNewTask){
			PlayerStoreData.Instance.isNewTask = false;
		}
		InstantiateFunctionPanel("DailyTaskPanel");
	}
	
	/// <summary>
	/// Checks the gift offers in a fixed priority and opens the first one that still applies.
	/// First-charge types 0 or 1 come first, then character slots 3, 2 and 1, each of which applies
	/// while it is locked or its gun (52, 31, 41) is missing from gunPack. For example, with slot 3
	/// unlocked and gun 52 owned, but gun 31 missing, SlayerGiftView opens.
	/// </summary>
	private void giftTaskClick(){
		GameData.showGift = false;
		CommonFunction.gamePointHandle(GamePointState.DAILY_TASK_COUNT);
		PlayerStoreData.Instance.isGiftTask = true;
		//判断大礼包界面
		bool luowenNotOut = true;
		bool heiyingNotOut = true;
		bool luoliNotOut = true;
		
		List<CharacterArmData> gunPack = PlayerStoreData.Instance.gunPack;
		// One pass over gunPack clears each flag when the matching gun id is present; an empty
		// pack leaves all three true.
		for (int i=0; i<gunPack.Count; i++) {
			if(gunPack[i].id == 52 ){
				luowenNotOut = false;
			}else if(gunPack[i].id == 31 ){
				heiyingNotOut = false;
			}else if(gunPack[i].id == 41 ){
				luoliNotOut = false;
			}
		}
		
		if (PlayerStoreData.Instance.ShouChongGiftType == 0 || PlayerStoreData.Instance.ShouChongGiftType == 1)
		{
				InstantiateFunctionPanel("FirstChongZhiView");
		}else if(PlayerStoreData.Instance.charData[3].isLocked || luowenNotOut){
			InstantiateFunctionPanel("WenNiGiftView");
			CommonFunction.ShowRenderTextureRole(4,52,true,0f);
		}else if(PlayerStoreData.Instance.charData[2].isLocked || heiyingNotOut){
			InstantiateFunctionPanel("SlayerGiftView");
			CommonFunction.ShowRenderTextureRole(3,31,true,0f);
		}else if(PlayerStoreData.Instance.charData[1].isLocked || luoliNotOut){
			InstantiateFunctionPanel("LolitaGiftView");
			CommonFunction.ShowRenderTextureRole(2,41,true,0f);
		}else{
			InstantiateFunctionPanel("GiftTaskView");
		}
	}

	public void ShowPlayerName()
	{
		if(PlayerNamePanelClone != null){
			GamePool.despawn(PlayerNamePanelClone);
		}
		PlayerNamePanelClone = InstantiateFunctionPanel("PlayerNameView");
	}

	private void TiShiWarn()
	{
		InstantiateFunctionPanel("NetTishiPanel");
	}
	
	/// <summary>
	/// selectedCharID is 1-based, so ID 2 reads charData[1]. A locked hero blocks endless mode
	/// without any message.
	/// </summary>
	public void GoEndLess()
	{	
		//选中的人物是否被锁定，锁定后，不进入无尽模式
		if(PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID-1].isLocked){
			return;
		}

		if(PlayerStoreData.Instance.EndlessHasUnlock)
		{
			Debug.Log("UNITY_ANDROID~~~~~");
			// Until the first scene download is done, the download panel opens, with the count of
			// scenes taken from the first download list.
			if(!PlayerStoreData.Instance.loadSceneFirstFlag)
			{
				GameData.isEndLessDownloadScene = true;
				GameData.currentDownLoadSceneCount = CsConst.downLoadSceneFirst.Length;
				testLoadScence();
			}
			else
				{
					CommonFunction.gamePointHandle(GamePointState.ENDLESS_MODUL_COUNT);
					if(Application.internetReachability != NetworkReachability.NotReachable)
					{
							// An empty nickname triggers a fetch, and the nickname is then tested
							// again. If it is still empty, the name panel opens instead of
							// starting the game.
							if(PlayerStoreData.Instance.nickName == string.Empty){
								Debug.Log("昵称为空调用服务器根据设备id查询昵称");
								CommonFunction.getUserNickName();
							}
							if(PlayerStoreData.Instance.nickName != string.Empty){
								globalPlayer.currentGameMode = GameMode.EndlessChallenge;
								//设置游戏全局数据不被卸载
								DontDestroyOnLoad(GameObject.Find("GlobalData"));
								StartClick();
							}else{
								ShowPlayerName();
							}
						
					}
					else
						{
							// Offline endless entry is refused through the WarnPanel notice.
							GameObject.Find("WarnPanel").GetComponent<WarnPanleCenter>().tiSHiPanel();
						}
				}
		}
		else
			{
				InstantiateFunctionPanel("EndlessLimitPanel");
			}
	}

	/// <summary>
	/// Same start path as the online branch of GoEndLess, without its lock, download and nickname
	/// checks.
	/// </summary>
	void sureToEndLess (GameObject obj)
	{
		globalPlayer.currentGameMode = GameMode.EndlessChallenge;
		//设置游戏全局数据不被卸载
		DontDestroyOnLoad(GameObject.Find("GlobalData"));
		StartClick();
	}
		
	public void ShowLoadingState ()
	{
		GameObject go = GameObject.Find("Loading");
		go.GetComponent<UIPanel>().enabled = true;
		go.GetComponent<LoadingAnimation>().enabled = true;
	}
			
	/// <summary>
	/// Saves player data before leaving and marks SelectHero as the last level; SelectLevelGoBack
	/// below does the same scene change with a single-touch guard but without saving.
	/// </summary>
	private void selectLevelGoBack() 
	{
		PlayerStoreData.Instance.SaveData();
		//设置游戏全局数据不被卸载
		DontDestroyOnLoad(GameObject.Find("GlobalData"));
		InstansLoadingPreFab();
		GlobalPlayerInfo.instance.lastLevelName =  "SelectHero";
		Application.LoadLevelAsync("SelectHero");		
	}
	
	/// <summary>
	/// Central panel opener. It turns off hero rotation first, which is why close handlers call
	/// SetActiveRotate(true). A registered mono module is shown and its view returned. Otherwise a
	/// pooled prefab is spawned, activated, renamed to panelName so GameObject.Find can locate it
	/// later, parented under the UI camera at unit scale. It returns null only when the pool has
	/// nothing for that name.
	/// </summary>
	private GameObject InstantiateFunctionPanel(string panelName)
	{
		Debug.Log("panelName :"+ panelName);
		SetActiveRotate(false);
		//对话框从对象池子中取对象
		MonoModuleInterface monoModuleInterface = ModuleManager.instance.getMonoModule(panelName);
		if(monoModuleInterface != null){
			Debug.Log("mono create : "+panelName);
			monoModuleInterface.show();
			return monoModuleInterface.view.gameObject;
		}else{
			Debug.Log("panel create : "+panelName);
			GameObject obj = GamePool.spawn(panelName);
			if(obj == null){
				Debug.LogError("InstantiateFunctionPanel is null, panelName:"+panelName);
				return null;		
			}
			obj.SetActive(true);
			obj.name = panelName;
			obj.transform.parent = CommonFunction.getUICamera().transform;
			obj.transform.localScale = new Vector3(1,1,1);
			return obj;
		}		
	}
	
	private void SelectHeroGoBack() 
	{
		//设置游戏全局数据不被卸载
		DontDestroyOnLoad(GameObject.Find("GlobalData"));
		InstansLoadingPreFab();
		Application.LoadLevelAsync("MainMenu");		
	}
	
	void OnDestroy(){
		Debug.Log("OnDestroy EventHandleFunction:"+this.gameObject.name);
		// Only an object whose name contains EventHandle clears the other hero models when
		// destroyed; copies of this component under other names skip it.
		if(this.gameObject.name.IndexOf("EventHandle") >= 0){
			destoryOtherHero();
		}
	}

	/// <summary>
	/// Maps selected IDs 1 to 4 to a hero name and despawns every Player-tagged object whose name
	/// does not contain it, so only the selected hero's model remains.
	/// </summary>
	private void destoryOtherHero(){
		string heroName = string.Empty;
		switch (PlayerStoreData.Instance.selectedCharID) {
		case 1:
			heroName = "Cohen";
			break;
		case 2:
			heroName = "Roy";
			break;
		case 3:
			heroName = "Bernard";
			break;
		case 4:
			heroName = "Ruby";
			break;
		}
		
		GameObject[] player= FindTag.instance.finds("Player", true);
		
		for (int i = 0; i < player.Length; i++) {
			string iPlayerName = player[i].name;
			if(iPlayerName.Contains(heroName)){
				continue;
			}else{
				GamePool.despawn(player[i]);
			}
		}
	}
	
	/// <summary>
	/// Same ID-to-name mapping as destoryOtherHero, but it returns the first Player-tagged object
	/// whose name contains the name, or null if none does.
	/// </summary>
	private GameObject findSelectPlayer(){
		string heroName = string.Empty;
		switch (PlayerStoreData.Instance.selectedCharID) {
		case 1:
			heroName = "Cohen";
			break;
		case 2:
			heroName = "Roy";
			break;
		case 3:
			heroName = "Bernard";
			break;
		case 4:
			heroName = "Ruby";
			break;
		}
		
		GameObject[] player= FindTag.instance.finds("Player", true);
		
		for (int i = 0; i < player.Length; i++) {
			string iPlayerName = player[i].name;
			if(iPlayerName.Contains(heroName)){
				return player[i];
			}
		}
		return null;
	}
	
	private void ShopNewClick()
	{
		GameData.showGift = true;
		destoryOtherHero();
		CommonFunction.gamePointHandle(GamePointState.ENTER_SHOP_COUNT);
		// During the guide, lastLevelName is left as it was.
		if(!GameData.isGuid){
			GlobalPlayerInfo.instance.lastLevelName = "SelectHero";
		}
		GlobalPlayerInfo.instance.nextLevelName = SceneTools.loadedLevelName;
		InstansLoadingPreFab();
		// The shop category is reset to Weapon unless the guide is running and Innate is already
		// chosen; only that pairing keeps Innate.
		if(GameData.categoryGlobal != ShopCategory.Innate || !GameData.isGuid){
			GameData.categoryGlobal = ShopCategory.Weapon;
		}
		SceneTools.LoadLevelAsync("ShopNew");
	}
	
	public void OneJiaoPanelClick()
	{
		InstantiateFunctionPanel("OneJiaoGiftPack");
	}
	
	public void ChongZhiFanLiPanel()
	{
		InstantiateFunctionPanel("ChongZhiFanLiView");
	}
	
	private void RankClick()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			RankListManager.instance.QureyRankToServer();
			ShowRankingList();
		}
		else
		{
			CommonFunction.pushMessage (StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"),true,false,true);
		}
	}
	
	public void ShowRankingList()
	{	
		ShowRankPanel();
	}
	private void selectLevelShopClick()
	{
		GlobalPlayerInfo.instance.lastLevelName = "SelectLevel";
		GlobalPlayerInfo.instance.nextLevelName = Application.loadedLevelName;
		// Only the main player is kept alive across this load; GlobalData is not passed to
		// DontDestroyOnLoad here.
		GameObject mainPlayer = CommonFunction.getMainPlayer(false);		
		InstansLoadingPreFab();	
		//设置游戏全局数据不被卸载
		DontDestroyOnLoad(mainPlayer);		
		Resources.UnloadUnusedAssets();		
		Application.LoadLevelAsync("Shop");
	}
	
	private void UnLockClick()
	{
		// This and the other Input.touchCount guards ignore the click unless exactly one finger is
		// down, so mouse clicks with zero touches are also ignored.
		if(Input.touchCount != 1)
			return;
		//弹出购买的对话框
		CommonFunction.gamePointHandle(GamePointState.UNLOCK_HERO,StaticGameScripts.GetSceneScript("SelectLevel").GetScript("Unlock")+PlayerStoreData.Instance.heroNickName);
		GameObject.Find("WarnPanel").GetComponent<WarnPanleCenter>().GetHeroModelByPay(PlayerStoreData.Instance.selectedCharID);
	}
	
	private void StartClick()
	{
		// showGift is set before the lock check, so it is already true even when a locked hero
		// stops the start.
		GameData.showGift = true;
		//选中的人物是否被锁定，锁定后，不进入游戏
		if(PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID-1].isLocked){
			return;
		}
		
		InstansLoadingPreFab();	
		GlobalPlayerInfo.instance.lastLevelName = "SelectHero";
		// Each branch also sets nextLevelName. Single mission goes through SelectLevel, endless
		// loads the Loading scene with the endless map, and LAN or internet games load Lobby
		// synchronously.
		GameData.CurrentSenceMapID = 201;
		if(GlobalPlayerInfo.instance.currentGameMode == GameMode.SingleMission)
		{
			GlobalPlayerInfo.instance.nextLevelName = Application.loadedLevelName;
			Application.LoadLevelAsync("SelectLevel");
		}
		else if(GlobalPlayerInfo.instance.currentGameMode == GameMode.EndlessChallenge)
		{
			GlobalPlayerInfo.instance.nextLevelName = CsConst.EndlessModeLevel;
			GlobalPlayerInfo.instance.currentMapID = CsConst.EndlessModeMapiD;
			GameData.isEndLessBack = true;
			// The endless play counter is reset to 0 on the first start of each day.
			if(CommonFunction.CheckFirstTimeToday())
			{
				PlayerStoreData.Instance.EndlessTimesToday = 0;
			}
			
			Application.LoadLevelAsync("Loading");
		}
		else if(GlobalPlayerInfo.instance.currentGameMode == GameMode.LANGame||GlobalPlayerInfo.instance.currentGameMode == GameMode.InterGame)
		{
			SceneTools.LoadLevel("Lobby");
		}
	}
	public void BuyDFIClick()
	{
		SetActiveRotate(false);
		BattleConversionModule.instance.OnNofityConversion(false);
	}
	
	public void BuyMoneyClick()
	{
		
		SetActiveRotate(false);
		BattleConversionModule.instance.OnNofityConversion(true);
	}

	/// <summary>
	/// An existing ConversionPanel found by name is despawned before a new one opens, so two never
	/// stack.
	/// </summary>
	private void ResourcesTokenPreFab(bool isGold) //false:DFI, true:GOld
	{
		GameObject conversionPanelGo = GameObject.Find("ConversionPanel");
		if (conversionPanelGo != null) {
			GamePool.despawn(conversionPanelGo);		
		}
		InstantiateFunctionPanel("ConversionPanel");
	}
	
	
	private void SureBtnClick(GameObject obj)
	{
		if(Input.touchCount != 1)
			return;
		
		GameObject go = GameObject.Find("WarnPanel");
		// The warn panel is moved up to y 1500 and its collider and panel are disabled after the
		// purchase request, which hides it without despawning it.
		go.transform.localPosition = new Vector3(0, 1500, -400);
		go.GetComponent<WarnPanleCenter>().GetHeroModelByPay(PlayerStoreData.Instance.selectedCharID);
		go.GetComponent<BoxCollider>().enabled=false;
		go.GetComponent<UIPanel>().enabled=false;
	}
	
	private void unLockHeroClick()
	{
		if(Input.touchCount != 1)
			return;
		GameObject go = GameObject.Find("WarnPanel");
		go.GetComponent<WarnPanleCenter>().GetHeroModelByPay(PlayerStoreData.Instance.selectedCharID);
	}
	
	private void CloseBtnClick()
	{
		if(Input.touchCount != 1)
			return;
		GameObject go = GameObject.Find("WarnPanel");
		go.GetComponent<BoxCollider>().enabled=false;
		go.GetComponent<UIPanel>().enabled=false;
		SetActiveRotate(true);
	}
	
	/// <summary>
	/// The order matters: BuyMoneyClick disables rotation and CloseBtnClick then hides the warn
	/// panel and re-enables it. Without exactly one touch, CloseBtnClick returns early and rotation
	/// stays off.
	/// </summary>
	private void NoGoldToPay()
	{
		BuyMoneyClick();
		CloseBtnClick();
	}
	
	private void NoDFIToPay()
	{
		BuyDFIClick();
		CloseBtnClick();
	}
	
	private void WheelGoBack()
	{
		if(Input.touchCount != 1)
			return;
		//卸载未使用的资源
		Resources.UnloadUnusedAssets();
		InstansLoadingPreFab();	
		//设置游戏全局数据不被卸载
		DontDestroyOnLoad(GameObject.Find("GlobalData"));
		// Returns to whichever scene name the wheel entry points stored in lastLevelName.
		Application.LoadLevelAsync(GlobalPlayerInfo.instance.lastLevelName);
	}
	
	private void WheelBuyDFIClick()
	{
		if(Input.touchCount != 1)
			return;
		
		ResourcesTokenPreFab(false);
	}
	
	private void WheelBuyGoldClick()
	{
		if(Input.touchCount != 1)
			return;
		ResourcesTokenPreFab(true);
	}
	
	private void NoLineWarnBoard()
	{
		GameObject.Find("tishi").GetComponent<TishiPanelCenter>().ClickSure();
	}

	//离线弹出游戏不能使用的提示框
	private void InstansWarnBoard()
	{
		GameObject go = GameObject.Find("TishiPanel");
		if (go!=null) {
			GamePool.despawn(go);
		}
		InstantiateFunctionPanel("TishiPanel");
	}
	
	/// <summary>
	/// The loading panel is enabled and its animation started before the async scene load that the
	/// callers begin next.
	/// </summary>
	private void InstansLoadingPreFab()
	{
		GameObject panel = InstantiateFunctionPanel("Loading");
		panel.GetComponent<UIPanel>().enabled = true;
		panel.GetComponent<LoadingAnimation>().enabled = true;
		panel.transform.localScale = new Vector3(1,1,1);
	}

	/// <summary>
	/// Sets the active rotate.
	/// </summary>
	/// <param name="isEnable">If set to <c>true</c> is enable.</param>
	public void SetActiveRotate(bool isEnable = false)
	{
		// No-op when there is no main camera or it has no RotateHero component. Otherwise it
		// toggles the component and adds or removes its event hooks to match.
		if( Camera.main == null || Camera.main.transform.GetComponent<RotateHero>() == null)
			return;

		RotateHero rotate = Camera.main.transform.GetComponent<RotateHero>() as RotateHero;
		if( rotate != null )
		{
			Debug.Log("SetActiveRotate:"+isEnable);
			rotate.enabled = isEnable;
			if( isEnable )
			{
				rotate.addEvent();
			}
			else
			{
				rotate.removeEvent();
			}
		}
	}
	
	/// <summary>
	/// True when no sign time is stored. Otherwise the internet time is compared with the stored
	/// sign time. The day-of-year values must differ, and the sign hour must be at least the hour
	/// three hours after now. For example, signed at 10:00 and now 20:00 gives 23, which fails; now
	/// 22:00 gives 1, which passes. Any exception returns false.
	/// </summary>
	private bool CheckTimeForReward()
	{
		if (String.IsNullOrEmpty(PlayerStoreData.Instance.lastSignTime)){
			return true;
		}
		try{
			var currentDate = NetTime.NTPTimeClient.GetInternetTime();
			DateTime sectime = DateTime.Parse(PlayerStoreData.Instance.lastSignTime);
			
			if( Mathf.Abs(sectime.DayOfYear - currentDate.DayOfYear)>= 1)
			{
				int hour = sectime.Hour;
				DateTime ss = currentDate.AddHours(3);
				
				if(hour >= ss.Hour)
					return true;
			}

		}catch(Exception){
			return false;
		}
		return false;
	}
	
	private void NotEnoughSureClick(GameObject btn){
	}
	
	/// <summary>
	/// Unpauses the battle when a scene manager exists, restores rotation and despawns the dialog
	/// two levels above the button.
	/// </summary>
	private void NotEnoughCloseClick(GameObject btn){
		if(SceneManager!=null)
			SceneManager.PauseGame(false);
		SetActiveRotate(true);
		GamePool.despawn(btn.transform.parent.parent.gameObject);
	}
	
	private void HideFirstWindow()
	{
		GameObject go = GameObject.Find("WarnPanel");
		if(go != null)
		{
			go.GetComponent<UIPanel>().enabled=false;
			go.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	private void SelectLevelGoBack() 
	{
		if(Input.touchCount != 1)
			return;
		
		//设置游戏全局数据不被卸载
		DontDestroyOnLoad(GameObject.Find("GlobalData"));
		InstansLoadingPreFab();
		Application.LoadLevelAsync("SelectHero");		
	}
	
	private void EgameMoreGame(){
		Debug.Log("EgameMoreGame");
		AboutClickFunctionEvent("more");
	}
	
	private void EgameAbout(){
		Debug.Log("EgameAbout");
		AboutClickFunctionEvent("about");
	}
	
	/// <summary>
	/// Only about, btnHelp and more are handled; any other kind does nothing. The first two build
	/// the text and open the about panel, and more opens an external page.
	/// </summary>
	public void AboutClickFunctionEvent(string kind)
	{
		string contentStr = string.Empty;
		if(kind == "about")
		{	
			contentStr = contentStr + "       本游戏的版权归示范互娱工作室所有，";
			contentStr = contentStr + "游戏中的文字、图片等内容均为游戏版权所有者的";
			contentStr = contentStr + "个人态度或立场，示范平台对此不承担任何法律责任。\n\n";
			contentStr = contentStr + "游戏名称：盟军敢死队3D\n";
			contentStr = contentStr + "游戏类型：动作射击\n";
			contentStr = contentStr + "游戏版本：V1.8.8\n";
			contentStr = contentStr + "公司名称：示范互娱工作室\n";
			contentStr = contentStr + "客服电话：000-00000000\n";
			contentStr = contentStr + "客服邮箱：service@studio.example";
			
			ShowAboutUsPanel("AbutouUS","关于我们",contentStr,"免责声明");
		}
		else if(kind == "btnHelp")
		{			
			contentStr = contentStr + "[e5ec32]操作方式：[-]\n";
			contentStr = contentStr + "左边的摇杆负责角色移动\n";
			contentStr = contentStr + "右边的摇杆负责角色射击\n\n\n";
			contentStr = contentStr + "[e5ec32]射击方式调整：[-]\n";
			contentStr = contentStr + "战斗前勾上<自动瞄准>按钮可以实现自动射击，相反勾掉变成非自动射击需要用户自主选择攻击对象。\n\n";
			contentStr = contentStr + "[e5ec32]无尽模式：[-]\n";
			contentStr = contentStr + "想体验一直击杀僵尸的快感么，进入无尽模式没有错，这里有数不尽的僵尸，还可以在排行榜上显示你的大名。\n\n";
			
			ShowAboutUsPanel("Help","帮助",contentStr,string.Empty);
		}
		else if(kind == "more")
		{
			Application.OpenURL("http://wapgame.189.cn");
		}
	}

	/// <summary>
	/// Labels are filled by child name, so a panel without AboutUsStr_Title, Contents or
	/// ContentsTitle leaves that text unchanged. The panel is placed at z -390 and rotation is
	/// switched off through the registered handler.
	/// </summary>
	private void ShowAboutUsPanel(string str, string title, string content, string contentTitle)
	{
		GameObject aboutUsPanel = InstantiateFunctionPanel("AboutUsPanel");
		UILabel[] uls = aboutUsPanel.GetComponentsInChildren<UILabel>();
		foreach (UILabel ul in uls) 
		{
			if(ul.name.Equals("AboutUsStr_Title")){
				ul.text = title;
			}else if(ul.name.Equals("Contents")){
				ul.text = content;
			}else if(ul.name.Equals("ContentsTitle")){
				ul.text = contentTitle;
			}
		}
		aboutUsPanel.transform.localPosition = new Vector3(0, 0, -390);
		aboutUsPanel.transform.localScale = new Vector3(1, 1, 1);
		if(GameData.eventHandleFunction != null){
			Debug.Log("SetActiveRotate false");
			GameData.eventHandleFunction.SetActiveRotate(false);
		}
		
	}
	
	public void BuyLolitaGiftPanel()
	{
		Debug.Log("调用购买萝莉萝莉支付接口~");
		// With enough gold the pack is granted at once. Otherwise BuyType.LolitaGift is recorded
		// in GameData before the money purchase starts.
		if (PlayerStoreData.Instance.Gold >= 24800) {
			giveLolitaGift();
		}else{
			GameData.buyTypeGlobal = BuyType.LolitaGift;
			CommonFunction.buyMoney(true);
		}
	}
	
	public void giveLolitaGift(){
	
		Debug.Log("购买成功萝莉礼包后回调~");
		// Mathf.Max(1, 24800) is always 24800, so 30000 gold becomes 5200.
		PlayerStoreData.Instance.Gold -= Mathf.Max(1,24800);

		CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"),true);

		//Achievement: unlock hero
		Counter.OnUnlockChar(2);

		// Unlocking slot 1 pairs with selectedCharID 2, since IDs are 1-based. The pack also
		// grants gun 41 and five of item 2007, and equips gun 41.
		PlayerStoreData.Instance.charData[1].isLocked = false;
		PlayerStoreData.Instance.SaveData();
		PlayerStoreData.Instance.BuyGun(41);
		PlayerStoreData.Instance.BuyItem(2007,5);
		PlayerStoreData.Instance.selectedCharID = 2;
		PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 41;
		GameObject mainPlayer = CommonFunction.getMainPlayer(true);
		// The main player model is despawned only after arriving from another scene (non-empty
		// lastLevelName).
		if(mainPlayer!=null && GlobalPlayerInfo.instance.lastLevelName != string.Empty)
		{
			GamePool.despawn(mainPlayer);
		}
		GamePool.despawn(GameObject.Find("btn_BuyLolita").transform.parent.transform.parent.gameObject);
		PlayerStoreData.Instance.SaveData();
	}
	
	public void buyHeroCallBack(){
		// -1 marks no pending unlock. It is restored at the end, so a repeated call after a
		// completed unlock does nothing.
		if(GameData.currentUnlockHeroId == -1){
			return;
		}
		int heroId = GameData.currentUnlockHeroId;

		int unlockMoney = PlayerStoreData.Instance.charData[heroId-1].unlockMoney;
		// The unlock price picks the currency: 5000 or more is charged in Gold, less in Diamond.
		// For example, 6000 takes 6000 gold and 300 takes 300 diamonds. Each charge is logged as
		// amount#text#currency.
		if (unlockMoney >= 5000){
			CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,unlockMoney+"#解锁"+PlayerStoreData.Instance.charData[heroId-1].charName+"#金币");
			PlayerStoreData.Instance.Gold -= unlockMoney;
		}else{
			CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,unlockMoney+"#解锁"+PlayerStoreData.Instance.charData[heroId-1].charName+"#钻石");			
			PlayerStoreData.Instance.Diamond -= unlockMoney;
		}

		//Achievement: unlock hero
		Counter.OnUnlockChar(heroId);

		PlayerStoreData.Instance.charData[heroId-1].isLocked = false;
		Debug.Log("已经解锁后的 heroid"+heroId);
		// Hero 4 also receives gun 82 if it is not already owned.
		if(heroId == 4 && !PlayerStoreData.Instance.HasGun(82)){
			PlayerStoreData.Instance.BuyGun(82);
		}
		PlayerStoreData.Instance.SaveData();
		SelectHeroModule.instance.HeroBtnOnClick(heroId);
		SelectHeroModule.instance.ShowGoldDFILevel();
		CommonFunction.GoWorkRotateHero();
		GameData.currentUnlockHeroId = -1;
	}
	
	/// <summary>
	/// These Show... helpers open the next panel and then despawn the panel that holds this
	/// component, two levels above its parent.
	/// </summary>
	private void ShowAchievementPanel(){
		InstantiateFunctionPanel("AchievementPanel");
		GamePool.despawn(this.gameObject.transform.parent.transform.parent.gameObject);		
	}
	
	private void ShowRankPanel(){
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Debug.Log("联网+玩家昵称："+PlayerStoreData.Instance.nickName);
			
				Debug.Log("开始查询服务器排行榜！！");
				RankListManager.instance.QureyRankToServer();
				InstantiateFunctionPanel("RankingListView");
		}
		else{
			CommonFunction.pushMessage (StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"),true,false,true);
			Debug.Log("没联网");
		}
	}
	
	private void ShowDailyTaskPanel(){
		InstantiateFunctionPanel("DailyTaskPanel");
		GamePool.despawn(this.gameObject.transform.parent.transform.parent.gameObject);		
	}
	
	private void ShowGiftTaskPanel(){
		InstantiateFunctionPanel("GiftTaskView");
		GamePool.despawn(this.gameObject.transform.parent.transform.parent.gameObject);
	}
	
	private void ShowPointsTaskPanel(){
		InstantiateFunctionPanel("PointsForGiftPanel");
		GamePool.despawn(this.gameObject.transform.parent.transform.parent.gameObject);
	}
	
	/// <summary>
	/// Runs the same hero gift cascade as giftTaskClick without the first-charge check, testing
	/// slots 3, 2 and 1 and their guns 52, 31 and 41 in turn. When all are owned, the first entry
	/// shows the recharge-rebate panel and later calls show the gift task list.
	/// </summary>
	public void checkAlertHeroGiftPanel(bool isFirstEnter=false)
	{
		PlayerStoreData.Instance.isGiftTask = false;
		//判断大礼包界面
		bool heroNotOut = true;
		bool gunNotOut = true;
		List<CharacterArmData> gunPack = PlayerStoreData.Instance.gunPack;
		if (!PlayerStoreData.Instance.charData[3].isLocked) {
			heroNotOut = false;
		}
		for (int i=0; i<gunPack.Count; i++) {
			if(gunPack[i].id == 52 ){
				gunNotOut = false;
			}
		}
		if(heroNotOut || gunNotOut){
			InstantiateFunctionPanel("WenNiGiftView");
			CommonFunction.ShowRenderTextureRole(4,52,true,0f);
		}else{
			// The flags are reset before each later tier so that one tier's result does not carry
			// over into the next.
			heroNotOut = true;
			gunNotOut = true;
			if (!PlayerStoreData.Instance.charData[2].isLocked) {
				heroNotOut = false;
			}
			for (int i=0; i<gunPack.Count; i++) {
				if(gunPack[i].id == 31 ){
					gunNotOut = false;
				}
			}
			if(heroNotOut || gunNotOut){
				InstantiateFunctionPanel("SlayerGiftView");
				CommonFunction.ShowRenderTextureRole(3,31,true,0f);
			}else{
				heroNotOut = true;
				gunNotOut = true;
				if (!PlayerStoreData.Instance.charData[1].isLocked) {
					heroNotOut = false;
				}
				for (int i=0; i<gunPack.Count; i++) {
					if(gunPack[i].id == 41 ){
						gunNotOut = false;
					}
				}
				if(heroNotOut || gunNotOut){
					Debug.Log("~~~~~~~~~~~~~~~~~萝莉礼包");
					InstantiateFunctionPanel("LolitaGiftView");
					CommonFunction.ShowRenderTextureRole(2,41,true,0f);
				}else{
					if(isFirstEnter){
						InstantiateFunctionPanel("ChongZhiFanLiView");
					}else{
						InstantiateFunctionPanel("GiftTaskView");
					}
				}
			}
		}
	}
	
}
