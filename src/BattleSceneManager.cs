/*
 * Runs one battle scene from start to finish: it builds the camera, UI and player, loads the map,
 * starts the spawner for the current play mode, and settles the result as a win, a loss or the end
 * of an endless run. Awake starts the OnInitBattleScene coroutine, which ends with the camera
 * animation. Then OnCameraAnimationEnd, or OnPreGameGuideEnd when a guide runs first, starts
 * OnBeforeStartGame, which begins spawning and the time-limit tick. Play time is kept as a running
 * sum in playTimeLength: each call to CountPlayTimeLength adds the time since startTimeStamp.
 * Pausing, dying, finishing and failing all route through GameCompleteDisabledEvent or
 * Time.timeScale, and they share the current player object, which changeWeapon can replace at any
 * moment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VelteLix;
using Holoville.HOTween;
using Thinksquirrel.Utilities;


public class BattleSceneManager : MonoBehaviour
{
	/// <summary>
	/// Signature of the callback run once scene loading and preloading are done, just before the
	/// battle UI is enabled.
	/// </summary>
	public delegate void OnSceneInitializeFinished();
	
	[HideInInspector]
	public ZombieSpawnManager spawnManager;
	
	[HideInInspector]
	public GlobalPlayerInfo playerData;

	[HideInInspector]
	public GamePlayMode mapType;
	
	public Font font;

	public CameraDirection cameraDirection;
	/// <summary>
	/// Invoked with Invoke() inside OnInitBattleScene, so a handler must be subscribed before that
	/// point; invoking a null delegate throws.
	/// </summary>
	public OnSceneInitializeFinished OnInitializeFinished;

	public GameObject player;

	public SinglePlayerController playerController;

	public Texture clicktextrue;

	[HideInInspector]
	public ZombieWaveSpawn waveSpawner;
	[HideInInspector]
	public ZombieBossSpawn bossSpawner;
	[HideInInspector]
	public ZombieContinuousSpawn continuousSpawner;
	[HideInInspector]
	public ZombieEndlessWaveSpawn endlessSpawner;
	[HideInInspector]
	public ZombieAttackSpawn attackSpawner;

	/// <summary>
	/// Text table for the "BattleScene" scene, loaded only in Awake outside LAN and Inter modes;
	/// Update reads the endless panel captions from it.
	/// </summary>
	private TextScript script;

	private GameObject battleSceneUIGo;
	private GameObject battleSceneCameraGo;

	private BattleSceneNGUI battleNGUIScript;
	
	/// <summary>
	/// Reading this property has a side effect: it first adds the time elapsed since the last fold
	/// into playTimeLength, then truncates, e.g. 63.8 accumulated seconds reads as 63.
	/// </summary>
	public int PlayedTimeInSec{
		get{
			CountPlayTimeLength();
			return (int)playTimeLength;
 		}
	}
	
	/// <summary>
	/// Time.time at the last point where elapsed time was added into playTimeLength; each fold
	/// moves it forward to the current time.
	/// </summary>
	private float startTimeStamp;
	private float playTimeLength;
	/// <summary>
	/// Set when the main player dies so later folds add nothing; OnPlayerRebirth clears it and
	/// moves the timestamp forward so the time spent dead is skipped.
	/// </summary>
	private bool pauseTimeCounting;
	/// <summary>
	/// Becomes true once OnBeforeStartGame runs; PauseGame only gives input back on resume after
	/// this point.
	/// </summary>
	private bool startGame;

	/// <summary>
	/// Time of the last fire press and the number of presses in a row made less than 1 second
	/// apart, used by OnFirePress.
	/// </summary>
	private float _lastClickFireTime = 0f;
	private int _doubleClickFireCount = 0;
	
	/// <summary>
	/// Kill-combo state: a kill more than _killZombieMaxDelay seconds after the last one (2 seconds
	/// by default) starts the count over from zero.
	/// </summary>
	private float _lastKillZombieTime = 0.0f;
	private int _killZombieCount = 0;
	private float _killZombieMaxDelay = 2.0f;

	/// <summary>
	/// Throttles kill-combo rewards so that at most one starts per 3.9 seconds.
	/// </summary>
	private float _lastShowKillZombieRewardTime = 0.0f;
	
	
	/// <summary>
	/// Spawns the camera and UI root from the pool and moves them to the scene root, then places
	/// the main camera under the shake root at zero local offset so shake offsets move the view. It
	/// also publishes this manager and the camera through GameData and starts the talk and damage
	/// managers. In LAN and Inter modes the init coroutine is not started and script stays null.
	/// </summary>
	void Awake()
	{
		battleSceneCameraGo = GamePool.spawn("Battle/UI/BattleScene_MainCamera");
		
		battleSceneCameraGo.transform.parent = null;
		battleSceneCameraGo.name = "Main Camera";
		
		battleSceneUIGo = GamePool.spawn("Battle/UI/BattleScene_UIRoot");
		
		battleSceneUIGo.transform.parent = null;
		// Moves the UI root 1000 units up, away from the world the battle camera looks at.
		battleSceneUIGo.transform.localPosition=new Vector3(0,1000,0);
		
		battleSceneUIGo.name = "UI Root";

		playerData = GlobalPlayerInfo.instance;

		GameData.cameraShakeRoot.transform.position = Vector3.zero;
		Camera.mainCamera.transform.parent = GameData.cameraShakeRoot.transform;
		Camera.mainCamera.transform.localPosition = Vector3.zero;
		Camera.mainCamera.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		GameData.zombieBattleCamera = Camera.mainCamera.gameObject;
		GameData.battleSceneManager = this;
		// Replaces the shake list so that only this scene's main camera is shaken.
		CameraShake.instance.cameras = new List<Camera>();
		CameraShake.instance.cameras.Add(Camera.mainCamera);
		
		CommonFunction.currentMapID = playerData.currentMapID;

		battleNGUIScript = battleSceneUIGo.GetComponent<BattleSceneNGUI>();
		SceneTalkManager.instance.start(playerData.currentMapID+"",battleNGUIScript,this);
		DamageManager.instance.start();
		if(playerData.currentGameMode != GameMode.LANGame && playerData.currentGameMode != GameMode.InterGame)
		{
			script = StaticGameScripts.GetSceneScript("BattleScene");
			StartCoroutine(OnInitBattleScene());
		}
	}

	public bool battleStart{
		get{
			return _battleStart;
		}
	}
	
	/// <summary>
	/// True while OnInitBattleScene is loading; it blocks the pause panel in OnApplicationPause
	/// until loading ends or GameCompleteDisabledEvent clears it.
	/// </summary>
	private bool _isLoading = false;
	/// <summary>
	/// When Unity calls this, it shows the pause panel without its animation (unless the panel is
	/// already open), stops game time and input, and folds elapsed time so that the time spent away
	/// is not counted. It does nothing while loading, in LAN or Inter games, or while a guide is
	/// active.
	/// </summary>
	void OnApplicationPause(){
		if(!_isLoading && playerData.currentGameMode != GameMode.LANGame && playerData.currentGameMode != GameMode.InterGame && !GuideManager.Instance.Activated) {
			Debug.Log("@@@@@@@BattleSenceManager.OnApplicationPause@@@@@@@@@");
			if (!BattlePauseMonoModule.instance.isShow) {
				BattlePauseMonoModule.instance.animationShow = false;
				BattlePauseMonoModule.instance.show();
			}
			Time.timeScale = 0;
			player.GetComponent<PadInput>().enabled = false;
			CountPlayTimeLength();
		}
	}
	
	/// <summary>
	/// Set by OnBeforeStartGame after the mode's spawner setup begins; exposed read-only through
	/// battleStart.
	/// </summary>
	private bool _battleStart = false;
	
	/// <summary>
	/// Repeating timer created in OnInitBattleScene that runs killZombieTick; it is stopped on exit
	/// and on finish.
	/// </summary>
	private Timer _killZombieTimer = null;
	
	/// <summary>
	/// Step-by-step scene setup, with yields that spread the work over several frames. It reuses or
	/// creates the main player, makes sure the controller components are present, places the player
	/// at the map's "BattleStart" marker, configures the spawn manager and preloads pools. After
	/// that it runs the talk sequences and the camera intro, and last it checks the frame rate.
	/// Input and skill UI are left hidden and disabled here; OnCameraAnimationEnd turns them back
	/// on.
	/// </summary>
	public IEnumerator OnInitBattleScene()
	{
		_isLoading = true;
		player = CommonFunction.getMainPlayer();
		if(player == null){
			Debug.Log("Main Player is null, create new player");
			player = SceneTalkUtils.createMainRole(false,0,0);
			
		}
		if(player!=null){
			CharacterStatus status = player.GetComponent<CharacterStatus>();
			if(status!=null){
				// Runs refreshScale on an existing or newly created player in the same way.
				status.refreshScale();
			}
		}
		
		// Starts the combo-reset tick; killZombieTick checks on each tick whether the kill window
		// has passed.
		_killZombieTimer = new Timer(300, 0);
		_killZombieTimer.addEventListener(Events.TIMER, killZombieTick);
		_killZombieTimer.start();
		
		
		playerController = player.GetComponent<SinglePlayerController>();
		if(playerController == null)
		{
			playerController = player.AddComponent<SinglePlayerController>();
		}
		
		if(playerController!=null){
			playerController.enableAutoMoveFaceDir = false;
		}
		LocalPlayerImp controllerImp = player.GetComponent<LocalPlayerImp>();
		if(controllerImp == null)
		{
			controllerImp = player.AddComponent<LocalPlayerImp>();
		}
		
		// The controller implementation is set up with the character data currently in play and
		// then attached to the controller; SetUse needs an initialised implementation.
		controllerImp.InitPlayer(PlayerStoreData.Instance.GetGamingCharData());
		
		playerController.SetUse(controllerImp);
		player.GetComponent<PadInput>().ShowUI = false;
		player.GetComponent<PadInput>().enabled = false;
		player.GetComponent<SpecialSkillGUI>().ShowUI = false;
		
		SceneTalkID talkId = player.GetComponent<SceneTalkID>();
		if(talkId != null){
			// Removes and re-adds the role so the talk system registers this player object again,
			// which matters when the player was reused from a previous scene.
			talkId.removeRole();
			talkId.addRole();
			talkId.playerController = playerController;
		}
		
		// Cleared at the start so a battle that is left early does not count as a success.
		playerData.lastMissionSuccess = false;
		
		
		
		MapData mapData = StaticGameData.GetMapData(playerData.currentMapID);
		
		playTimeLength = 0f;
		
		// mapType picks the spawner and mode controller in OnBeforeStartGame and turns on the
		// endless HUD in Update.
		mapType = mapData.MapType;
		
		yield return null;
		
		refreshCameraRotation();
		
		if(GameData.zombieCameraFollow != null) {
			GameData.zombieCameraFollow.player = player.transform;
		}
		
		Counter.OnEnterScene(playerData.currentMapID);
		
		yield return null;
		
		// The scene layout prefab is named after the map ID, e.g. map 305 spawns
		// "SceneItem/SceneItem_305"; when it or its "BattleStart" child is missing, the player
		// keeps its current position.
		GameObject sceneRoot = GamePool.spawn("SceneItem/SceneItem_" + playerData.currentMapID);
		if(sceneRoot) {
			GameObjectUtil.staticGameObject(sceneRoot);
			Transform playerSpawn = sceneRoot.transform.FindChild("BattleStart");
			if(playerSpawn) {
				player.transform.position = playerSpawn.position;
				player.transform.rotation = playerSpawn.rotation;
			}
		}
		
		// Physics is turned on only after the player has been moved to the start marker.
		player.GetComponent<Rigidbody>().isKinematic = false;
		
		yield return null;
		
		
		spawnManager = FindTag.instance.find("ZombieSpawner").GetComponent<ZombieSpawnManager>();
		spawnManager.zombieLevel = mapData.Level;
		spawnManager.sceneID = playerData.currentMapID;
				
		// Wave data is looked up by the map's mapID; a map with no entry fails here.
		spawnManager.waveData = StaticGameData.MonsterWaves[mapData.mapID];
		// The spawn manager builds zombies through a local factory, so this setup is only for
		// single-player games.
		spawnManager.createMethod = new CreateLocalZombieObj();
		
		Debug.Log("Scene MapID : " + mapData.mapID);
		
		yield return StartCoroutine(PreloadSceneResources());
		
		
		OnInitializeFinished.Invoke();
		
		battleNGUIScript.enabled = true;
		
		battleNGUIScript.battleSceneManager = this;
		// Loading ends before the talk sequences run, so from here on the app pause handler can
		// show the pause panel.
		_isLoading = false;
		yield return StartCoroutine(SceneTalkManager.instance.OnAweakBattle());
		
		yield return StartCoroutine(SceneTalkManager.instance.waitingTaskPause());
		
		CameraAnimationManager animationManager = GameData.cameraShakeRoot.GetComponent<CameraAnimationManager>();
		animationManager.startPlayAnimation();
		animationManager.PlayCameraAnimation(mapType);
		
		refreshCameraRotation();
		// WaitForSeconds uses scaled time, so this 3 second wait before the frame-rate check lasts
		// longer if the game is paused.
		yield return new WaitForSeconds(3f);
		
		checkFPS();
		
	}
	
	/// <summary>
	/// Turns fog on and clears lowFPS when fpsPercent is above 33; at 33 or below it turns fog off,
	/// sets lowFPS and shows the "FPSLock" message. After either case it updates every
	/// LowFPSDisplay.
	/// </summary>
	private void checkFPS(){
		if(GameData.fpsPercent > 33f) {
			RenderSettings.fog = true;
			GameData.lowFPS = false;
		} else {
			RenderSettings.fog = false;
			GameData.lowFPS = true;
			CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("BattleScene").GetScript("FPSLock"), true, false, true);
		}
		LowFPSDisplay.RefreshAll();
		Debug.Log("Fog Display ( fpsPercent:" + GameData.fpsPercent + " fog:" + RenderSettings.fog + " )");
	}
	
	/// <summary>
	/// Draws reload progress only while the ammo label reads below 1. A fraction between 0 and 1
	/// sets the bar width to fraction times 56, e.g. 0.5 gives 28. A value of 1 or more hides the
	/// bar and sets its width to zero, and 0 or less changes nothing. The ammo label must hold an
	/// integer for int.Parse.
	/// </summary>
	public void OnPlayReload(float reloadTime)
	{
		if(int.Parse(battleNGUIScript.labCurrentAmm.text) < 1){
			if(reloadTime > 0 && reloadTime < 1) {
				battleNGUIScript.reloadSprite.transform.parent.gameObject.SetActive(true);
				battleNGUIScript.reloadSprite.width = (int)(reloadTime*56.0f);
			}
			
			if(reloadTime >= 1) {
				battleNGUIScript.reloadSprite.transform.parent.gameObject.SetActive(false);
				battleNGUIScript.reloadSprite.width=0;
			}
		}
	}
	
	/// 切换武器
	public GameObject changeWeapon(int gunId)
	{
		// Character IDs start at 1 and charData is indexed by ID minus 1; a value of 0 or below
		// means no character is selected, and the swap stops there.
		int selectedCharID = PlayerStoreData.Instance.selectedCharID;
		if(selectedCharID<=0){
			return null;
		}
		
		SpecialSkillGUI specialSkillGUI = player.GetComponent<SpecialSkillGUI>();
		if(specialSkillGUI!=null){
			// Skill buttons are cleared before the weapon lookup, so they are already gone if the
			// method returns null below.
			specialSkillGUI.ClearSkillUIButtons();
		}
		
		string charModelName = PlayerStoreData.Instance.charData[selectedCharID-1].charName;
		string charName = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("CharName"+selectedCharID);
		WeaponData gunDat = StaticGameData.GetWeaponData(gunId);
		if(gunDat == null) {
			Debug.Log("gun is null, gunId:"+gunId);
			return null;
		}
		
		PlayerBuffManager oldBufferManager = player.GetComponent<PlayerBuffManager>();
		oldBufferManager.RemoveAllBuffIcon();
		
		Debug.Log("change gun : gunID:"+gunId+" gun.id:"+gunDat.id + " gun.atkRate:"+gunDat.atkRate[0]);
		
		// Switching guns builds a new character model, named "<model>-<weaponType>", instead of
		// changing the old one; all state below is copied from the old player object to this one.
		GameObject roleGo = CharacterModelManager.CreateNewCharacter(charModelName +"-"+gunDat.weaponType,gunDat);
		if(roleGo == null) {
			Debug.Log("rolego is null, modelName:"+charModelName);
			return null;
		}
		CharacterStatus oldStatus = player.GetComponent<CharacterStatus>();
		CharacterStatus newStatus = roleGo.GetComponent<CharacterStatus>();
		if(newStatus!=null){
			// The new status starts at grade 0 of the chosen gun; HP is copied further down, after
			// the input refresh.
			newStatus.gamingCharData.gunID = gunId;
			newStatus.gamingCharData.gunGrade = 0;
			newStatus.refreshScale();
		}
		
		PlayerMovementMoter playerMoter = player.GetComponent<PlayerMovementMoter>();
		PlayerMovementMoter moter = roleGo.GetComponent<PlayerMovementMoter>();
		
		moter.WalkSpeed = playerMoter.WalkSpeed;
		moter.IsActive = playerMoter.IsActive;
		moter.moveDamp = playerMoter.moveDamp;
		
		roleGo.GetComponent<Rigidbody>().isKinematic = player.GetComponent<Rigidbody>().isKinematic;
		
		
		roleGo.transform.rotation = player.transform.rotation;
		roleGo.transform.position = player.transform.position;
		roleGo.transform.localScale = player.transform.localScale;
		
		// Fresh controller and local implementation for the new body. Only the auto-face flag,
		// fire state and isMain are carried over from the old controller.
		SinglePlayerController playerController = roleGo.AddComponent<SinglePlayerController>();
		playerController.enableAutoMoveFaceDir = this.playerController.enableAutoMoveFaceDir;
		
		
		LocalPlayerImp controllerImp = roleGo.AddComponent<LocalPlayerImp>();
		
		// This overload of GetGamingCharData takes the new gun ID, so the stats come from that
		// gun.
		controllerImp.InitPlayer(PlayerStoreData.Instance.GetGamingCharData(gunId));
		
		playerController.SetUse(controllerImp);
		playerController.fire = this.playerController.fire;
		playerController.isMain = this.playerController.isMain;
		// Copies the visibility and enabled state of the old pad input, so a swap during a
		// cutscene or pause keeps input off.
		roleGo.GetComponent<PadInput>().ShowUI = player.GetComponent<PadInput>().ShowUI;
		roleGo.GetComponent<PadInput>().enabled = player.GetComponent<PadInput>().enabled;
		roleGo.GetComponent<PadInput>().enableRightStick = player.GetComponent<PadInput>().enableRightStick;
		roleGo.GetComponent<PadInput>().PlayerController = playerController;
		roleGo.GetComponent<SpecialSkillGUI>().ShowUI = player.GetComponent<SpecialSkillGUI>().ShowUI;
		
		
		
		SceneTalkID oldTalk = player.GetComponent<SceneTalkID>();
		if(oldTalk != null){
			// The old role leaves the talk system before the new one joins under the same RoleID;
			// the talk manager then points its follow target at the new object.
			oldTalk.removeRole();
			oldTalk.playerController = null;
		}
		SceneTalkID newTalk = roleGo.GetComponent<SceneTalkID>();
		if(newTalk != null){
			newTalk.removeRole();
			newTalk.RoleID = oldTalk.RoleID;
			newTalk.canMove = oldTalk.canMove;
			newTalk.canAttack = oldTalk.canAttack;
			newTalk.addRole();
			newTalk.playerController = playerController;
			newTalk.movementMoter = roleGo.GetComponent<PlayerMovementMoter>();
			SceneTalkManager.instance.refreshFollowTarget(newTalk.RoleID);
		}
		
		
		if(GameData.zombieCameraFollow != null) {
			GameData.zombieCameraFollow.player = roleGo.transform;
		}
		
		PadInput newInput = roleGo.GetComponent<PadInput>();
		PadInput oldInput = player.GetComponent<PadInput>();
		
		if(newInput!=null && oldInput!=null){
			newInput.changeGunRefresh(roleGo, oldInput);
		}
		
		
		// Carries over the current HP from the old body, so changing weapons does not heal the
		// player.
		if(newStatus!=null && oldStatus!=null){
			newStatus.gamingCharData.hp = oldStatus.gamingCharData.hp;
			newStatus.CurrentHp = oldStatus.gamingCharData.hp;
		}
		
		// The old body goes back to the pool only after every value has been read from it; after
		// this, player and playerController refer to the new object.
		GamePool.despawn(player);
		player = roleGo;
		this.playerController = playerController;
		
		Debug.Log("Change Gun Complete gunId : " + gunId);
		
		StartCoroutine(delayRefreshGun());
		
		return player;
	}
	
	/// <summary>
	/// Waits 0.3 seconds of scaled time after a swap, then refreshes the gun flash light. It stops
	/// quietly if the player or its Weapon is gone by then.
	/// </summary>
	private IEnumerator delayRefreshGun(){
		yield return new WaitForSeconds(0.3f);
		if(player == null) {
			yield break;
		}
		Weapon weapon = player.GetComponent<Weapon>();
		if(weapon == null) {
			yield break;
		}
		weapon.refreshGunFlashLight();
	}
	
	/// <summary>
	/// Sets the camera target's yaw to 160 degrees plus an offset for cameraDirection. Front gives
	/// 340, Right gives 430 (the same as 70), Back gives 160 and Left gives 250; any other value
	/// leaves the offset at 0. It also adds the battle event handler to the UI once if it is
	/// missing.
	/// </summary>
	public void refreshCameraRotation(){
		float offsetAngle = 0;
		
		if(cameraDirection==CameraDirection.Front)
		{
			offsetAngle = 180;
		}
		else if(cameraDirection==CameraDirection.Right)
		{
			offsetAngle = 270;
		}
		else if(cameraDirection==CameraDirection.Back)
		{
			offsetAngle = 0;
		}
		else if(cameraDirection==CameraDirection.Left)
		{
			offsetAngle = 90;
		}
		
		GameData.cameraTarget.transform.eulerAngles=new Vector3(0,160f+offsetAngle,0);
		
		if(battleNGUIScript.gameObject.GetComponent<SingleBattleEventHandler>()==null)battleNGUIScript.gameObject.AddComponent<SingleBattleEventHandler>();
		
	}
	
	/// <summary>
	/// Presses made less than 1 second apart raise the rapid-press count, and a slower press sets
	/// it back to 0. For example, presses at 0, 0.5, 0.9 and 1.3 seconds give counts 0, 1, 2, 3, so
	/// the tip text is logged from the fourth press on.
	/// </summary>
	public void OnFirePress()
	{	
		if(playerController != null){
			
			if(Time.time - _lastClickFireTime < 1f) {
				_doubleClickFireCount++;
			}else {
				_doubleClickFireCount = 0;
			}
			_lastClickFireTime = Time.time;
			if(_doubleClickFireCount > 2) {
				string tisp =  StaticGameScripts.GetSceneScript("BattleScene").GetScript("DoubleClickFire");
				Debug.Log(tisp);			
			}
			
			playerController.fire = true;
			
		}
		
		// The weapon is started even when playerController is null, so player must already be set.
		Weapon weapon = player.GetComponent<Weapon>(); 
		if(weapon != null){
			weapon.StartFire();
		}
		
	}
	
	/// <summary>
	/// Mirrors OnFirePress: clears the controller fire flag and stops the weapon.
	/// </summary>
	public void OnFireRelease()
	{
		if(playerController != null){
			playerController.fire = false;
		}
		
		Weapon weapon = player.GetComponent<Weapon>(); 
		if(weapon != null){
			weapon.StopFire();
		}
	}
	
	/// <summary>
	/// Intro camera finished: shows and enables player input and notifies the guide manager. When
	/// GetGuide returns null for the BattlePlayOperation guide, the game starts at once; otherwise
	/// it waits for OnPreGameGuideEnd.
	/// </summary>
	public void OnCameraAnimationEnd()
	{
		Debug.Log("OnCameraAnimationEnd");
		refreshCameraRotation();
		
		player.GetComponent<PadInput>().ShowUI = true;
		player.GetComponent<PadInput>().enabled = true;
		player.GetComponent<SpecialSkillGUI>().ShowUI = true;
		GuideManager.Instance.OnEnterBattleScene();
		if(GuideManager.Instance.GetGuide(GuideIdentifier.BattlePlayOperation) == null) {
			StartCoroutine(OnBeforeStartGame());
		}
	}
	public void OnPreGameGuideEnd() {
		Debug.Log("OnPreGameGuideEnd");
		StartCoroutine(OnBeforeStartGame());
	}

	/// <summary>
	/// Resets the play clock, runs the pre-battle talk, then enables the mode controller for
	/// mapType and starts its spawner after 0.1 seconds. KillZombie and Endless each attach a new
	/// LocalSpawnZombieImp to the spawner object. Escape, Collect, Gather, DestroyObj and Survival
	/// share the continuous spawner, and a mode not listed starts no spawner. Every mode except
	/// Endless also starts the time-limit tick.
	/// </summary>
	private IEnumerator OnBeforeStartGame()
	{
		playTimeLength = 0;
		startTimeStamp = Time.time;
		
		startGame = true;
		
		Debug.Log("OnBeforeStartGame player pos:" + player.transform.position);
		
		yield return StartCoroutine(SceneTalkManager.instance.OnBeforeStartBattle());
		
		
		yield return StartCoroutine(SceneTalkManager.instance.waitingTaskPause());
		
		if(player != null){
			// The player may have been swapped during the talk, so the controller is fetched again
			// before automatic facing is turned on.
			playerController = player.GetComponent<SinglePlayerController>();
			if(playerController!=null){
				playerController.enableAutoMoveFaceDir = true;
			}
		}
		
		SpawnMaxZombieManager.instance.mapType = mapType;
		SpawnMaxZombieManager.instance.start();
		HitEffectManager.instance.start();
		GameData.tryOutGunID = 0;
		WeaponTSModule.instance.isShowView = false;
		_battleStart = true;
		
		float spawnDealy = 0.1f;
		
		switch(mapType){
		case GamePlayMode.KillZombie:
			GetComponent<KillZombieModeController>().enabled = true;
			
			yield return new WaitForSeconds(spawnDealy);
			waveSpawner = spawnManager.GetComponent<ZombieWaveSpawn>();
			waveSpawner.StartSpawner(spawnManager.gameObject.AddComponent<LocalSpawnZombieImp>());
			break;
		case GamePlayMode.Endless:	
			Debug.Log("current mode  Endless");
			yield return new WaitForSeconds(spawnDealy);
			
			// Only Endless runs the enemy icon check, first after 1.5 seconds and then every 2
			// seconds.
			InvokeRepeating("CheckIsZombieNearby", 1.5f, 2f);
			endlessSpawner = spawnManager.GetComponent<ZombieEndlessWaveSpawn>();
			endlessSpawner.StartSpawner(spawnManager.gameObject.AddComponent<LocalSpawnZombieImp>());
			break;
		case GamePlayMode.Escape:
			GetComponent<EscapeModeController>().enabled = true;
			yield return new WaitForSeconds(spawnDealy);
			continuousSpawner = spawnManager.GetComponent<ZombieContinuousSpawn>();
			continuousSpawner.StartSpawner();
			break;
		case GamePlayMode.Defend:
			GetComponent<DefendModeController>().enabled = true;
			yield return new WaitForSeconds(spawnDealy);
			attackSpawner = spawnManager.GetComponent<ZombieAttackSpawn>();
			attackSpawner.StartSpawner();
			break;
		case GamePlayMode.Collect:
			Debug.Log("current mode  collect");
			GetComponent<CollectModeController>().enabled = true;
			yield return new WaitForSeconds(spawnDealy);
			continuousSpawner = spawnManager.GetComponent<ZombieContinuousSpawn>();
			continuousSpawner.StartSpawner();
			break;
		case GamePlayMode.Gather:
			Debug.Log("current mode  Gather");
			GetComponent<GatherModeController>().enabled = true;
			yield return new WaitForSeconds(spawnDealy);
			continuousSpawner = spawnManager.GetComponent<ZombieContinuousSpawn>();
			continuousSpawner.StartSpawner();
			break;
		case GamePlayMode.DestroyObj:
			GetComponent<DestroyModeController>().enabled = true;
			yield return new WaitForSeconds(spawnDealy);
			continuousSpawner = spawnManager.GetComponent<ZombieContinuousSpawn>();
			continuousSpawner.StartSpawner();
			break;
		case GamePlayMode.Survival:
			GetComponent<SurvivalModeController>().enabled = true;
			yield return new WaitForSeconds(spawnDealy);
			continuousSpawner = spawnManager.GetComponent<ZombieContinuousSpawn>();
			continuousSpawner.StartSpawner();
			break;
		case GamePlayMode.KillBoss:
			GetComponent<BossModeController>().enabled = true;
			yield return new WaitForSeconds(spawnDealy);
			bossSpawner = spawnManager.GetComponent<ZombieBossSpawn>();
			bossSpawner.StartSpawn();
			break;
		}
		
		if(mapType != GamePlayMode.Endless) {
			Debug.Log("OnBeforeStartGame End");
			StartCoroutine(WaitGameEndTick());
		}
		
	}
	
	private bool _stopWaitGameEndTick = false;
	
	/// <summary>
	/// Checks once per second whether the battle has run longer than GameConstants.GameMaxTime. If
	/// so, it shuts down play, kills all zombies, shows the failed text, pulls the gold in and
	/// calls OnFailedBattleScene. The loop ends when the component is disabled or
	/// GameCompleteDisabledEvent sets the stop flag. Because it clears the flag when it starts, a
	/// stop request made before it starts has no effect.
	/// </summary>
	private IEnumerator WaitGameEndTick() {
		float startTime = Time.time;
		_stopWaitGameEndTick = false;
		while(this.enabled && !_stopWaitGameEndTick) {
			if(Time.time - startTime > GameConstants.GameMaxTime) {
				GameCompleteDisabledEvent();
				yield return new WaitForSeconds(0.1f);
				spawnManager.KillAllZombies();
				yield return new WaitForSeconds(1.5f);
				battleNGUIScript.ShowSceneInfo(StaticGameScripts.GetSceneScript("Balance").GetScript("Failed"), Color.red, false);
				CollectAllGold();
				yield return new WaitForSeconds(2f);
				battleNGUIScript.DisableSceneInfo();
				OnFailedBattleScene();
				Debug.Log("Game Failed End");
				yield break;
			}
			
			// In the last 10 seconds each "0" in the warning template is replaced by the seconds
			// left, truncated. For example, with a 300 second limit and 292.4 seconds gone, 7.6
			// seconds are left and the message shows 7.
			if(GameConstants.GameMaxTime - (Time.time - startTime) < 10f) { // 关卡限制时间
				string msg = StaticGameScripts.GetSceneScript("BattleScene").GetScript("BattleLeaveTimeWarning");
				int leaveTime = (int)(GameConstants.GameMaxTime - (Time.time - startTime));
				msg = msg.Replace("0", leaveTime + "");
				CommonFunction.pushMessage(msg, true, false, true);
			}
			
			yield return new WaitForSeconds(1f);
		}
		yield break;
	}
	
	/// <summary>
	/// Leaves the battle. It stops the combo timer and play, records the scene as finished or
	/// unfinished, resets every tagged player, saves the endless record, adds the play time to the
	/// player's total, restores timeScale to 1 and clears pools. Then it either opens the
	/// chapter-complete store or loads the menu scene that fits the game mode.
	/// </summary>
	public void OnExitBattleScene(bool finished = false)
	{
		if(_killZombieTimer != null){
			_killZombieTimer.stop();
		}
		GameCompleteDisabledEvent();
		if(finished) {
			CommonFunction.gamePointHandle(GamePointState.FINISH_SENCE_LIST,playerData.currentMapID+"#完成");
		} else {
			CommonFunction.gamePointHandle(GamePointState.FINISH_SENCE_LIST,playerData.currentMapID+"#未完成");
		}
		playerData.playedSceneCountSinceLastAlert++;
		playerData.playedSceneCountSinceLastPromote++;
		
		SceneTalkManager.instance.stop();
		
		if(GameData.zombieCameraFollow != null) {
			GameData.zombieCameraFollow.player = null;
		}
		
		foreach(GameObject player in FindTag.instance.finds("Player")) {
			if(player!=null && player.GetComponent<PlayerControllerImp>()!=null){
				player.GetComponent<PlayerControllerImp>().ResetPlayer();
			}
		}
		
		if(playerData.currentGameMode == GameMode.EndlessChallenge) {
			// The stored endless record only goes up, while the ranking always receives this run's
			// points.
			if((int)(TaskModule.Instance.ScenePoints) > PlayerStoreData.Instance.SelectedChar.endlessRecord.points) {
				PlayerStoreData.Instance.SelectedChar.endlessRecord.points = (int)(TaskModule.Instance.ScenePoints);
			}
			// This battle's points go to the ranking.
			RankListManager.instance.score = (int)(TaskModule.Instance.ScenePoints);
			RankListManager.instance.uploadScoreToServer();
		}
		
		CountPlayTimeLength();
		
		Counter.OnExitScene(playTimeLength);
		
		
		playerData.playTimeInSec += (int)playTimeLength;
		
		Time.timeScale = 1;
		PlayerStoreData.Instance.EnterBattleCount++;
		PlayerStoreData.Instance.AlertYiJiaoGiftCount++;
		GameData.enterGuanQia = true;
		
		if(GlobalPlayerInfo.instance.payChannel == IAPPlugin.NbPay){
			GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().ShowNbToolBar();
			GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().StartBattleGame = false;
		}
		
		// The store opens only on a finished run of a map whose last two digits equal
		// finishSceneId. That is 5 when the map ID divided by 100 is 11, and 4 otherwise: for
		// example 1105 gives 11, so 5, and 1105 % 100 is 5, so the store opens; 304 gives 3, so 4,
		// and 304 % 100 is 4.
		int finishSceneId = 0;
		if(playerData.currentMapID/100 == 11) {
			finishSceneId = 5;
		}else {
			finishSceneId = 4;
		}
		
		// Runs before the pool is cleared, since it may swap weapons and spawn a new player model.
		CheckFirstPlayGame();
		
		GamePool.instance.clearPool();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		if(finished && playerData.currentMapID % 100 == finishSceneId) { // 当前关卡是本章关卡，则弹出完成本章内容界面
			FinishSceneStoreModule.instance.show();
		}else {
			GameData.cameraShakeRoot.GetComponent<UISceneLoadingMask>().enabled = true;
			GameData.cameraShakeRoot.GetComponent<UISceneLoadingMask>().Show();
			GameUtil.cancelShakeNow();
			Debug.Log("Exist Battle Scene Do Cancel Shake");
			if(playerData.currentGameMode == GameMode.NormalStory) {
				SceneTools.LoadLevelAsync("SelectLevel");
			}else {
				SceneTools.LoadLevelAsync("SelectHero");
			}
		}
		
	}
	
	/// <summary>
	/// Starts the win talk and returns how long it lasts; the gun is shown again after that time,
	/// but only when the time is greater than 0.
	/// </summary>
	public float PlayWinTalk() {
		float time = RoleTalkManager.instance.play(RoleTalkKind.GameWin);
		StartCoroutine(PlayWinTalkDelay(time));
		return time;
	}
	private IEnumerator PlayWinTalkDelay(float delay) {
		yield return new WaitForSeconds(delay);
		if(delay > 0) {
			Weapon weapon = player.GetComponent<Weapon>();
			if(weapon != null) {
				weapon.showGun();
			}
		}
	}
	
	public void OnFinishBattleScene()
	{
		StartCoroutine(OnFinishBattleSceneYield());
	}
	
	/// <summary>
	/// Win path, skipped in LAN and Inter games. It stops play and the damage manager, runs the end
	/// talk, unlocks the next mission, freezes time, and then stores the better time and star
	/// count, the gold, the experience and the highest finished map before saving.
	/// </summary>
	private IEnumerator OnFinishBattleSceneYield()
	{
		if(playerData.currentGameMode == GameMode.LANGame || playerData.currentGameMode == GameMode.InterGame) {
			yield break;
		}
		
		// Maps from 201 on set the slot-machine flag, except map 6601.
		if(playerData.currentMapID >= 201 && !playerData.currentMapID.Equals(6601)) {
			GameData.isShowSlotMachine = true;
		}
		GameCompleteDisabledEvent();
		
		
		if(_killZombieTimer != null){
			_killZombieTimer.stop();
		}
		
		DamageManager.instance.stop();
		
		yield return StartCoroutine(SceneTalkManager.instance.OnFinishBattle());
		yield return StartCoroutine(SceneTalkManager.instance.waitingTaskPause());
		
		playerData.lastMissionSuccess = true;
		
		if(GameData.zombieCameraFollow != null) {
			GameData.zombieCameraFollow.player = null;
		}
		
		// 通关关卡处理 ========= START
		playerData.UnlockNextMission();
		
		player.GetComponent<PadInput>().enabled = false;
		player.GetComponent<PlayerMovementMoter>().enabled = false;
		CountPlayTimeLength();
		// Time is frozen only after the talk coroutines above have finished, since a
		// WaitForSeconds in them would not advance at timeScale 0.
		Time.timeScale = 0;
		int bestStar = PlayerStoreData.Instance.GetMapScore(playerData.currentMapID);
		int bestTime = PlayerStoreData.Instance.GetMapBesttime(playerData.currentMapID);
		
		MapData mapdata = StaticGameData.GetMapData(playerData.currentMapID);
		
		int star = 0;
		
		// Reports the remaining HP as a fraction, e.g. 30 of 120 HP gives 0.25.
		Counter.OnCompleteScene(playTimeLength ,playerData.SelectedCharID, player.GetComponent<CharacterStatus>().CurrentHp/(float)player.GetComponent<CharacterStatus>().MaxHp);
		
		star = TaskModule.Instance.getStars(playerData.currentMapID);
		
		BattleFinishMonoModule.instance.OnNofityBalance((int)playTimeLength, TaskModule.Instance.SceneKills, star, mapdata, true);
		
		// A stored best time of 0 means no record yet. Otherwise the new time replaces it only
		// when lower: a best of 95 and a run of 80.3 stores 80.
		if(playTimeLength < bestTime || bestTime == 0) {
			bestTime=(int)playTimeLength;
		}
		
		if(star > bestStar) {
			bestStar=star;
			Debug.Log("update best star "+bestStar);
		}
		
		
		PlayerStoreData.Instance.SetMapScore(playerData.currentMapID, bestStar, bestTime);
		
		PlayerStoreData.Instance.Gold += mapdata.GainMoney;
		PlayerStoreData.Instance.AddExp(mapdata.GainExp);
		
		if(playerData.currentMapID > PlayerStoreData.Instance.maxFinishedMapID) {
			PlayerStoreData.Instance.maxFinishedMapID = playerData.currentMapID;
		}
		
		CheckFirstPlayGame();
		
		PlayerStoreData.Instance.SaveData();
		
	}
	
	/// <summary>
	/// Loss path: marks the mission failed, stops play, freezes time and shows the result with 0
	/// stars, then saves and clears pools. It does not unlock anything or grant map rewards.
	/// </summary>
	public void OnFailedBattleScene()
	{
		playerData.lastMissionSuccess = false;
		GameCompleteDisabledEvent();
		if(GameData.zombieCameraFollow != null) {
			GameData.zombieCameraFollow.player = null;
		}
		CountPlayTimeLength();
		player.GetComponent<PadInput>().enabled = false;
		player.GetComponent<PlayerMovementMoter>().enabled = false;
		Time.timeScale = 0;
		int bestTime = PlayerStoreData.Instance.GetMapBesttime(playerData.currentMapID);
		MapData mapdata = StaticGameData.GetMapData(playerData.currentMapID);
		
		CheckFirstPlayGame();
		
		BattleFinishMonoModule.instance.OnNofityBalance((int)playTimeLength, TaskModule.Instance.SceneKills, 0, mapdata, false);
		
		PlayerStoreData.Instance.SaveData();
		GamePool.instance.clearPool();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	/// <summary>
	/// Ends an endless challenge when the main player dies. Stars depend only on points: below 5000
	/// gives 1, 5000 to 29999 gives 2, and 30000 or more gives 3.
	/// </summary>
	public void OnEndEndlessChallenge() {
		if(GameData.zombieCameraFollow != null) {
			GameData.zombieCameraFollow.player = null;
		}
		CountPlayTimeLength();
		Time.timeScale = 0;
		int bestTime = PlayerStoreData.Instance.GetMapBesttime(playerData.currentMapID);
		MapData mapdata = StaticGameData.GetMapData(playerData.currentMapID);
		
		if(playTimeLength < bestTime || bestTime == 0) {
			bestTime=(int)playTimeLength;
		}
		
		int star = 1;
		if((int)(TaskModule.Instance.ScenePoints) >= 30000) {
			star = 3;
		}else if((int)(TaskModule.Instance.ScenePoints) >= 5000) {
			star = 2;
		}
		
		BattleFinishMonoModule.instance.OnNofityBalance((int)playTimeLength, TaskModule.Instance.SceneKills, star, mapdata, true);
		Counter.OnCompleteScene(playTimeLength ,playerData.SelectedCharID, player.GetComponent<CharacterStatus>().CurrentHp/(float)player.GetComponent<CharacterStatus>().MaxHp);
		PlayerStoreData.Instance.SaveData();
	}
	
	/// <summary>
	/// Ignored in LAN and Inter games and for players whose PlayerController is not the main one;
	/// an object with no PlayerController counts as the main player. Time is folded and then frozen
	/// until OnPlayerRebirth.
	/// </summary>
	public void OnPlayerDead(GameObject player)
	{
		if(playerData.currentGameMode == GameMode.InterGame || playerData.currentGameMode == GameMode.LANGame) {
			return;
		}
		
		PlayerController playerCtrl = player.GetComponent<PlayerController>();
		
		if(playerCtrl!=null && !playerCtrl.isMain){
			return;
		}
		
		CountPlayTimeLength();
		
		
		pauseTimeCounting = true;
		
		if(playerData.currentGameMode==GameMode.EndlessChallenge) {
			OnEndEndlessChallenge();
		}
	}
	
	public void OnPlayerRebirth()
	{
		pauseTimeCounting = false;
		startTimeStamp = Time.time;
	}
	
	/// <summary>
	/// A positive delay schedules the same call through a coroutine using scaled time, so it never
	/// fires while timeScale is 0. Pausing stops time and turns off the main player's input,
	/// animation and skills. Resuming turns animation back on at once, but returns input and
	/// skills, and restarts the clock timestamp, only after the game has started and no talk is
	/// running. Calls after the battle has finished are ignored.
	/// </summary>
	public void PauseGame(bool isPause, float delay = 0)
	{
		if(delay > 0) {
			StartCoroutine(DelayPauseGame(isPause, delay));
			return;
		}
		if(SceneTalkManager.instance.isBattleFinished) {
			Debug.Log("BattleFinished PauseGame return");
			return;
		}
		if(isPause)
		{
			Time.timeScale=0.0f;
			// The player is looked up again here because a weapon swap may have replaced the
			// object stored in player.
			player = CommonFunction.getMainPlayer();
			if(player != null) {
				player.GetComponent<PadInput>().enabled = false;
				player.GetComponent<PlayerAnimation>().enabled=false;
				player.GetComponent<SpecialSkillsController>().enabled = false;
				CountPlayTimeLength();
			}
		}
		else{
			Time.timeScale=1.0f;
			if(player!=null){
				player.GetComponent<PlayerAnimation>().enabled=true;
			}
			
			if(startGame && !SceneTalkManager.instance.isTalking){
				if(player!=null){
					player.GetComponent<PadInput>().enabled = true;
					player.GetComponent<SpecialSkillsController>().enabled = true;
				}
				startTimeStamp = Time.time;
			}
		}
	}
	private IEnumerator DelayPauseGame(bool isPause, float delay) {
		yield return new WaitForSeconds(delay);
		PauseGame(isPause);
	}
	
	/// <summary>
	/// Sends every object tagged "Gold" that has a Gold component toward the main player, however
	/// far away it is; used on the timeout path.
	/// </summary>
	public void CollectAllGold(){
		GameObject[] golds = FindTag.instance.finds("Gold");
		player = CommonFunction.getMainPlayer();
		Transform playerTrans = player.transform;
		foreach(GameObject g in golds) {
			Gold goldScript = g.GetComponent<Gold>();
			if(goldScript == null) {
				continue;
			}
			goldScript.AutoCollecting(playerTrans);
		}
	}
	
	
	/// <summary>
	/// Runs only in Endless mode once the endless spawner is set. Each frame it folds play time,
	/// makes sure the endless panel is visible and writes the wave count, points and kills.
	/// </summary>
	void Update()
	{
		if(mapType == GamePlayMode.Endless){
			if(endlessSpawner){
				CountPlayTimeLength();
				
				if(!battleNGUIScript.endless.endlessPanel.activeSelf){
					battleNGUIScript.endless.endlessPanel.SetActive(true);
				}
				if(battleNGUIScript.endless.waveLabel.text!=null || battleNGUIScript.endless.waveLabel.text!=string.Empty){
					battleNGUIScript.endless.waveLabel.text = script.GetScript("WaveNum");
					battleNGUIScript.endless.scoreLabe.text = script.GetScript("Points");
					battleNGUIScript.endless.killLabel.text = script.GetScript("Kills");
					
				}
				
				battleNGUIScript.endless.waveValue.text = endlessSpawner.playedWaveCount.ToString();
				battleNGUIScript.endless.scoreValue.text = TaskModule.Instance.ScenePoints.ToString();
				battleNGUIScript.endless.killValue.text = TaskModule.Instance.SceneKills.ToString();
			}
		}
	}
	
	/// <summary>
	/// Kills all zombies, waits 2 seconds of scaled time and then runs the win path.
	/// </summary>
	private IEnumerator WaitForFinishScene()
	{
		yield return new WaitForSeconds(0.1f);
		spawnManager.KillAllZombies();
		yield return new WaitForSeconds(2);
		OnFinishBattleScene();
	}
	
	/// <summary>
	/// Warms up data and pools before the battle, pausing 0.025 seconds between steps. The static
	/// tables are read one at a time and the value is thrown away, so only the access matters. Each
	/// spawn-then-despawn pair leaves an instance in the pool for the first real use.
	/// </summary>
	private IEnumerator PreloadSceneResources()
	{
		float seconds = 0.025f;
		object objList = StaticGameData.DailyTaskList;
		yield return new WaitForSeconds(seconds);
		objList = StaticGameData.AchievementList;
		yield return new WaitForSeconds(seconds);
		objList = StaticGameData.MissionMap;
		yield return new WaitForSeconds(seconds);
		objList = StaticGameData.MapTaskMap;
		yield return new WaitForSeconds(seconds);
		objList = StaticGameScripts.AllSceneScripts;
		yield return new WaitForSeconds(seconds);
		
		GameObject spawnObj = FindTag.instance.find("ZombieSpawner");
		if(spawnObj != null) {
			ZombieSpawnManager zombieSpawnManager = spawnObj.GetComponent<ZombieSpawnManager>();
			if(zombieSpawnManager != null) {
				yield return StartCoroutine(zombieSpawnManager.InitialHealthBarPool());
				yield return StartCoroutine(zombieSpawnManager.InitialZombiePool(playerData.currentMapID));
			}
		}
		
		GamePool.despawn(GamePool.spawn("UI_HPNumber"));
		GamePool.despawn(GamePool.spawn("gold_1"));
		GamePool.despawn(GamePool.spawn("gold_2"));
		
		if(player != null) {
			Weapon weapon = player.GetComponent<Weapon>();
			if(weapon != null) {
				weapon.ExpandSpawner(10);
				Debug.Log("Weapon expand");
				yield return new WaitForSeconds(seconds);
			}
		}
		
		// The loop builds the names "Item/DropItem_2101" through "Item/DropItem_2108".
		for(int i = 1; i <= 8; i++) {
			GamePool.despawn(GamePool.spawn("Item/DropItem_210" + i));
			yield return new WaitForSeconds(seconds);
		}
		
		GamePool.despawn(GamePool.spawn("Item/gold_1"));
		yield return new WaitForSeconds(seconds);
		GamePool.despawn(GamePool.spawn("Item/gold_2"));
		yield return new WaitForSeconds(seconds);
		GamePool.despawn(GamePool.spawn("Item/Pit_1"));
		yield return new WaitForSeconds(seconds);
		GamePool.despawn(GamePool.spawn("Item/Pit_2"));
		yield return new WaitForSeconds(seconds);
		GamePool.despawn(GamePool.spawn("Skill/Rebirth"));
		yield return new WaitForSeconds(seconds);
		GamePool.despawn(GamePool.spawn("Item/items effects_2"));
		yield return new WaitForSeconds(seconds);
		GamePool.despawn(GamePool.spawn("Item/shiver_blood_1"));
		yield return new WaitForSeconds(seconds);
		
		yield return StartCoroutine(GamePool.instance.PreLoadBattleResource("" + CommonFunction.currentMapID));
	}
	
	/// <summary>
	/// Adds the time since the last fold and moves the timestamp forward, e.g. a stamp at 10 and a
	/// call at 25 adds 15. Time.time stops at timeScale 0, so paused time adds nothing. It does
	/// nothing while pauseTimeCounting is set.
	/// </summary>
	private void CountPlayTimeLength()
	{
		if(pauseTimeCounting) {
			return;
		}
		playTimeLength += Time.time - startTimeStamp;
		startTimeStamp = Time.time;
	}
	
	/// <summary>
	/// With fewer than 6 zombies alive, every alive zombie shows its icon. With 6 or more, if any
	/// zombie is within 5 units of the player (squared distance under 25), all icons are hidden.
	/// Otherwise only the first six entries in the list have their icon turned on, and the rest are
	/// left as they were.
	/// </summary>
	private void CheckIsZombieNearby()
	{
		player = CommonFunction.getMainPlayer();
		if(spawnManager.aliveZombies == null || player == null) {
			return;
		}
		
		GameObject zombie;
		int count;
		int aliveNum = spawnManager.CurrentAliveZombieNum;
		if(aliveNum < 6) {
			count = spawnManager.aliveZombies.Count;
			for(int i = 0; i < count; i++) {
				zombie = spawnManager.aliveZombies[i];
				if(zombie == null) {
					continue;
				}
				zombie.GetComponent<EnemyStatus>().ShowIcon = true;
			}
		} else {
			bool hasNearby = false;
			count = spawnManager.aliveZombies.Count;
			for(int i = 0; i < count; i++) {
				zombie = spawnManager.aliveZombies[i];
				if(zombie == null) {
					continue;
				}
				if((zombie.transform.position - player.transform.position).sqrMagnitude < 25f) {
					hasNearby = true;
					break;
				}
			}
			
			if(hasNearby) {
				count = spawnManager.aliveZombies.Count;
				for(int i = 0; i < count; i++) {
					zombie = spawnManager.aliveZombies[i];
					if(zombie == null) {
						continue;
					}
					zombie.GetComponent<EnemyStatus>().ShowIcon = false;
				}
			} else {
				count = spawnManager.aliveZombies.Count;
				for(int i = 0; i < 6 && i < count; i++) {
					zombie = spawnManager.aliveZombies[i];
					if(zombie == null) {
						continue;
					}
					zombie.GetComponent<EnemyStatus>().ShowIcon = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs on each timer tick. If more than 2 seconds have passed since the last kill, the combo
	/// is set back to 0 and the window restarts from now. It does not hide the combo panel.
	/// </summary>
	private void killZombieTick(Events evt)
	{
		if(Time.time - _lastKillZombieTime > _killZombieMaxDelay) {
			_lastKillZombieTime = Time.time;
			_killZombieCount = 0;
		}
	}
	
	/// <summary>
	/// Counts kills made within 2 seconds of each other. Each kill shows the count and then looks
	/// up a reward entry keyed by the count as a string. With no entry, the combo panel is hidden
	/// and reset once the count reaches CommonFunction.GetMaxKillCount(); with an entry, the panel
	/// pops and the reward coroutine runs.
	/// </summary>
	public void ZombieDie(EnemyStatus zombieStatus) {
		if(zombieStatus == null) {
			return;
		}
		
		if(Time.time - _lastKillZombieTime > _killZombieMaxDelay) {
			_killZombieCount = 0;
		}
		
		_lastKillZombieTime = Time.time;
		_killZombieCount++;
		if(_killZombieCount > 0) {
			battleNGUIScript.killZombieCountPanel.gameObject.SetActive(true);
			showHITNumber(_killZombieCount);
		}
		KillZombieXMLBean bean = (KillZombieXMLBean)GameData.killZombieXMLLMap.get(""+_killZombieCount);
		if(bean == null) {
			if(_killZombieCount >= CommonFunction.GetMaxKillCount()) {
				battleNGUIScript.killZombieCountPanel.gameObject.SetActive(false);
				_lastKillZombieTime = 0;
				_killZombieCount = 0;
			}
			return;
		}
		StartCoroutine(KillCountScaleAni(battleNGUIScript.killZombieCountPanel));
		StartCoroutine(StartKillZombieReward(bean));
	}
	
	/// <summary>
	/// Taking damage breaks the combo: the count goes to 0 and the panel is hidden.
	/// </summary>
	public void PlayerApplyDamage() {
		_lastKillZombieTime = Time.time;
		_killZombieCount = 0;
		battleNGUIScript.killZombieCountPanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows counts from 1 to 99 as one or two digit sprites, named after each digit: 47 sets "4"
	/// and "7", and 8 sets "8" and hides the second sprite. The number container starts at 3.8
	/// times its size and bounces back to 1 over 0.2 seconds.
	/// </summary>
	private void showHITNumber(int num) {
		if(num <= 0 || num >= 100) {
			return;
		}
		
		char[] numChars = ("" + num).ToCharArray();
		
		
		string hitNumName1 = numChars[0] + "";
		string hitNumName2 = "";
		if(numChars.Length > 1) {
			hitNumName2 = numChars[1]+"";
		}
		if(hitNumName1 != "") {
			battleNGUIScript.HITNum1.gameObject.SetActive(true);
			battleNGUIScript.HITNum1.spriteName = hitNumName1;
			battleNGUIScript.HITNum1.MakePixelPerfect();
		}else {
			battleNGUIScript.HITNum1.gameObject.SetActive(false);
		}
		
		if(hitNumName2 != "") {
			battleNGUIScript.HITNum2.gameObject.SetActive(true);
			battleNGUIScript.HITNum2.spriteName = hitNumName2;
			battleNGUIScript.HITNum2.MakePixelPerfect();
		}else {
			battleNGUIScript.HITNum2.gameObject.SetActive(false);
		}
		
		battleNGUIScript.KillZombieNumContainer.transform.localScale = Vector3.one * 3.8f;
		
		TweenParms parms = new TweenParms();
		parms.Prop("localScale", Vector3.one);
		parms.Ease(EaseType.EaseOutBounce);
		parms.Loops(1, LoopType.YoyoInverse);
		parms.Delay(0);
		HOTween.To(battleNGUIScript.KillZombieNumContainer.transform, 0.2f, parms);
	}
	
	
	/// <summary>
	/// Skipped if a reward started less than 3.9 seconds ago. It fills the tip, using # for the
	/// kill count and &amp; for the gold, then drops the gold in pieces. Each piece is Gaingold /
	/// GoldCount in integer division with a minimum of 1, e.g. 50 / 4 gives 12. A kill count above
	/// 80 also triggers LevelUpBlast.
	/// </summary>
	IEnumerator StartKillZombieReward(KillZombieXMLBean killZombieBean) {
		if(Time.time - _lastShowKillZombieRewardTime < 3.9f) {
			yield break;
		}
		_lastShowKillZombieRewardTime = Time.time;
		
		StartCoroutine(KillCountScaleAni(battleNGUIScript.killZombieTipPanel, 0.15f));
		
		string msg = killZombieBean.Wordtips;
		msg = msg.Replace("#", killZombieBean.KillCount + "");
		msg = msg.Replace("&", killZombieBean.Gaingold + "");
		
		battleNGUIScript.showKillZombieUI(msg);
		int perGoldAmount = killZombieBean.Gaingold/killZombieBean.GoldCount;
		if(perGoldAmount <= 0) {
			perGoldAmount = 1;
		}
		
		yield return StartCoroutine(CommonFunction.DropGold("gold_1", player.transform.position, killZombieBean.Gaingold, perGoldAmount));
		
		CharacterStatus charStatus = player.GetComponent<CharacterStatus>();
		if(charStatus != null && killZombieBean.KillCount > 80) {
			charStatus.LevelUpBlast();
		}
		
		
		// The tip stays up for 1.5 seconds in all: it shows fully for 1.3 seconds and then fades
		// out over the last 0.2 before it is hidden.
		float alphaDelay = 0.2f;
		yield return new WaitForSeconds(1.5f - alphaDelay);
		TweenAlpha.Begin(battleNGUIScript.killZombieTipPanel.gameObject, alphaDelay, 0);
		yield return new WaitForSeconds(alphaDelay);
		battleNGUIScript.hideKillZombieUI();
		
		
		// Afterwards, only gold within 6 units of the player on the XZ plane is pulled in.
		GameObject[] golds = FindTag.instance.finds("Gold");
		player = CommonFunction.getMainPlayer();
		Vector3 rolePos = player.transform.position;
		Transform playerTrans = player.transform;
		foreach(GameObject g in golds) {
			Gold goldScript = g.GetComponent<Gold>();
			if(goldScript == null) {
				continue;
			}
			if(MathUtil.distanceXZ(rolePos, g.transform.position) > 6) {
				continue;
			}
			goldScript.AutoCollecting(playerTrans);
		}
		
		
	}
	
	/// <summary>
	/// Pops the panel from scale 1 up to scale (1.2 by default) and back, taking delay seconds for
	/// each half.
	/// </summary>
	IEnumerator KillCountScaleAni(GameObject panel, float delay = 0.1f, float scale = 1.2f) {
		panel.transform.localScale = Vector3.one;
		TweenScale.Begin(panel.gameObject, delay, Vector3.one * scale);
		
		yield return new WaitForSeconds(delay);
		TweenScale.Begin(panel.gameObject, delay, Vector3.one * 1);
		yield return new WaitForSeconds(delay);
	}
	
	/// <summary>
	/// Shared shutdown used by the win, loss, exit and timeout paths. It ends loading, stops the
	/// time-limit tick, the zombie cap and the hit effects, and turns off the player's input,
	/// skills and right stick. It stops firing on both the weapon and the controller and clears the
	/// number effects and the guide UI. Calling it more than once only repeats the same settings.
	/// </summary>
	public void GameCompleteDisabledEvent()
	{
		Debug.Log("GameCompleteDisabledEvent");
		_isLoading = false;
		GameData.lowFPS = false;
		_stopWaitGameEndTick = true;
		SpawnMaxZombieManager.instance.stop();
		HitEffectManager.instance.stop();
		if(player != null){
			player.GetComponent<PadInput>().ShowUI = false;
			player.GetComponent<PadInput>().enabled = false;
			player.GetComponent<SpecialSkillGUI>().ShowUI = false;
			player.GetComponent<SpecialSkillsController>().enabled = false;
			player.GetComponent<PadInput>().enableRightStick = false;
			
			Weapon weapon = player.GetComponent<Weapon>();
			if(weapon!=null){
				weapon.StopFire(true);
			}
			
			
			this.OnFireRelease();
		}
		
		if(playerController != null){
			playerController.stopFireImmediately();
		}
		
		
		UINumberEffectPlayer.RemoveAll();
		GuideUI.Instance.enabled = false;
	}
	

	//检查第一次玩游戏是否完成，如果完成设置为非第一次玩游戏
	private void CheckFirstPlayGame() {
		// A trial gun ID above 0 marks a first play: the trial gun is removed, the bought gun is
		// equipped again, and the highest finished map is set to 101 in both places. The swap
		// through changeWeapon replaces player with a new object.
		if(PlayerStoreData.Instance.FirstPlayTryGunID > 0) {
			PlayerStoreData.Instance.RemoveGun(PlayerStoreData.Instance.FirstPlayTryGunID);
			PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = PlayerStoreData.Instance.FirstPlayBuyGunID;
			PlayerStoreData.Instance.FirstPlayTryGunID = 0;
			PlayerStoreData.Instance.maxFinishedMapIDForSelectLevel = 101;
			PlayerStoreData.Instance.maxFinishedMapID = 101;
			changeWeapon(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
		}
	}
	
	/// <summary>
	/// Removes any BornBack buff first so that the new 30-duration buff replaces it rather than
	/// stacking; the main player is looked up if none is stored.
	/// </summary>
	public void createOverBornBuff() {
		if(player == null) {
			player = CommonFunction.getMainPlayer();
		}
		
		CharacterStatus status = player.GetComponent<CharacterStatus>();
		status.buffManager.RemoveBuff(PlayerBuff.BornBack);
		BornBackBuff buffer = new BornBackBuff(status);
		buffer.duration = 30;
		status.buffManager.AddBuff(buffer);
		
	}
	
	/// <summary>
	/// Removes the BornBack buff from the stored player, or from the main player when none is
	/// stored.
	/// </summary>
	public void removeOverBornBuff() {
		if(player == null) {
			player = CommonFunction.getMainPlayer();
		}
		CharacterStatus status = player.GetComponent<CharacterStatus>();
		status.buffManager.RemoveBuff(PlayerBuff.BornBack);
	}
	
}
