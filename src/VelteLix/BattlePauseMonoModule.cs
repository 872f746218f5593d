/*
 * Runs the battle pause window. show() hides it at once while the results window is up, or when
 * GameData.isGuid or BattleConversionModule.isZhiFu is set. Otherwise it shows the auto-fire
 * marker and up to three task rows with progress counts. Close and continue unpause the battle and
 * hide this window and the battle shop. Skip leaves the battle, and the auto-fire button toggles
 * PlayerStoreData.AutoFire and its marker together.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;
using JsonFx.Json;
/// <summary>
/// Description:暂停
/// Time:2013/12/05 
/// </summary>
///
namespace VelteLix
{
	public class BattlePauseMonoModule : MonoModuleInterface
	{		
		
		private Events _event;
		
		private  BattlePauseMonoView _root;
		
		private static BattlePauseMonoModule _instance = null;
		/// <summary>
		/// Lazy singleton fetched from ModuleManager and initialised on first access. OnDestroy
		/// clears it.
		/// </summary>
		public static BattlePauseMonoModule instance { 
			get {
				if(_instance == null)
				{
					_instance = ModuleManager.getModule("BattlePauseMonoView") as BattlePauseMonoModule;
					_instance.init();
				}
				return _instance;
			}
        }
		
		private BattleSceneManager sceneManager;

		public MapTaskData maptaskData;
		public List<TaskData> playertaskData;
		public List<MissionData> missionData;
		
		BattleSceneManager SceneManager
		{
			get {
				if (sceneManager == null) {
					sceneManager = SceneTalkManager.instance.battleSceneManager;
				}
				return sceneManager;
			}
		}

		void Start()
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
			if(!base.init())
			{
				return false;
			}
			
			initWindow("BattlePauseMonoView");
			
			_root = view as BattlePauseMonoView ;
			_root.layer = (int)MonoUIInterface.MiddleLayer +1;
			
			// Close and continue share one handler. Skip ends the run.
			_root.addEvent(_root.Btn_CLOSE,Events.MOUSE_CLICK,continueGame);
			_root.addEvent(_root.Btn_continue,Events.MOUSE_CLICK,continueGame);
			_root.addEvent(_root.Btn_skip,Events.MOUSE_CLICK,closeClick);
			_root.addEvent(_root.btnAutoFire,Events.MOUSE_CLICK,changeType);
			return true;
		}
		
		/// <summary>
		/// 关闭按钮
		/// </summary>
		void closeClick(Events evt)
		{
			// Restores time first. In NormalMode the exit is reported as unsuccessful, and in any
			// other mode the endless challenge is ended instead.
			Time.timeScale = 1;
			GlobalPlayerInfo playerInfo= GlobalPlayerInfo.instance;
			if (playerInfo.currentGameMode == GameMode.NormalMode) {
				SceneManager.OnExitBattleScene(false);
			} else {
				SceneManager.OnEndEndlessChallenge();
			}
		}
		
		private void continueGame(Events evt)
		{
			SceneManager.PauseGame(false, 0);
			// Also hides the battle shop, which can be open together with the pause window.
			BattleShopMonoModule.instance.hide();
			hide();
		}
		private void changeType(Events evt)
		{
			// The stored flag and the marker are flipped together so the marker always matches the
			// setting.
			if(PlayerStoreData.Instance.AutoFire)
			{
				PlayerStoreData.Instance.AutoFire = false;
				_root.Tu_AutoFire.gameObject.SetActive(false);
			}
			else{
				PlayerStoreData.Instance.AutoFire = true;
				_root.Tu_AutoFire.gameObject.SetActive(true);
			}
		}
		public override void show()
		{
			// Reading BattleFinishMonoModule.instance creates that module if it does not exist
			// yet.
			if (BattleFinishMonoModule.instance.isShow
				|| GameData.isGuid
				|| BattleConversionModule.instance.isZhiFu) {
				immediatelyHide();
				return;
			}
			
			Debug.Log("Show BattlePauseMonoView");
			addEventListener(Events.VIEW_SHOW_COMPLETE, viewShowComplete);
			base.show();
			if (PlayerStoreData.Instance.AutoFire) {
				showGameObject(_root.Tu_AutoFire.gameObject);
			} else {
				hideGameObject(_root.Tu_AutoFire.gameObject);
			}
			Debug.Log("Btn_continue:" + _root.Btn_continue.collider.enabled);
			GlobalPlayerInfo playerInfo = GlobalPlayerInfo.instance;
			// Fills the public task fields. maptaskData supplies the mission text shown on the
			// next line.
			TaskModule.Instance.GetDataByScene(playerInfo.currentMapID, out maptaskData, out playertaskData, out missionData);
			_root.Lab_Taskbook.text = maptaskData.MissionDescribe;
			
			hideGameObject(_root.TaskContents1.gameObject);
			hideGameObject(_root.TaskContents2.gameObject);
			hideGameObject(_root.TaskContents3.gameObject);
			// Rows are filled by position, up to three, and shown right away. Progress reads
			// Arg/ObjValue2, so Arg 3 and ObjValue2 10 display "3/10".
			if(playertaskData.Count!=0)
			{
				if(playertaskData.Count > 0 && playertaskData[0] != null)
				{
					showGameObject(_root.TaskContents1.gameObject);
							
					_root.Task_Claim1.text = missionData[0].Des;
					_root.Task_ClaimNum1.text = playertaskData[0].Arg + "/" + missionData[0].ObjValue2;
					_root.Task_TokenNum1.text = missionData[0].GainGold.ToString();
					_root.Task_Pic1.spriteName = "bg_mission_" + missionData[0].Image;
				}
				
				if(playertaskData.Count > 1 && playertaskData[1] != null)
				{
					showGameObject(_root.TaskContents2.gameObject);
							
					_root.Task_Claim2.text = missionData[1].Des;
					_root.Task_ClaimNum2.text = playertaskData[1].Arg + "/" + missionData[1].ObjValue2;
					_root.Task_TokenNum2.text = missionData[1].GainGold.ToString();
					_root.Task_Pic2.spriteName = "bg_mission_" + missionData[1].Image;
				}
				
				if(playertaskData.Count > 2 && playertaskData[2] != null)
				{
					showGameObject(_root.TaskContents3.gameObject);
							
					_root.Task_Claim3.text = missionData[2].Des;
					_root.Task_ClaimNum3.text = playertaskData[2].Arg + "/" + missionData[2].ObjValue2;
					_root.Task_TokenNum3.text = missionData[2].GainGold.ToString();
					_root.Task_Pic3.spriteName = "bg_mission_" + missionData[2].Image;
				}
			
			}
		}
			
		void viewShowComplete(Events evt)
		{
			// Freezes the game once the open animation has finished.
			Time.timeScale = 0;
		}
		
		public override void hide()
		{
			base.hide();
		}
	}
}
