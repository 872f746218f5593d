/*
 * Shows the end-of-battle results window. OnNofityBalance stores the outcome and calls show(),
 * which freezes time and fills up to three task rows from TaskModule data. When the view reports
 * that it has finished showing, playItemTweenEffect lets time run again, pops the rows in one at a
 * time, counts the exp and money labels up from zero, and then reveals the OK button. Clicking OK
 * restores time and passes the stored success flag to OnExitBattleScene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using VelteLix;
using JsonFx.Json;
/// <summary>
/// Description:战斗结束统计
/// Time:2013/12/05 
/// </summary>
///
namespace VelteLix
{
	public class BattleFinishMonoModule : MonoModuleInterface
	{		
		
		private Events _event;
		
		private  BattleFinishMonoView _root;
		public MapTaskData maptaskData;
		public List<TaskData> playertaskData;
		public List<MissionData> missionData;
		
		private bool isSuccess;
		private int finishTime = 0;
		private MapData mapData;
		private int monsterKills;
		private int displayStar;
		GlobalPlayerInfo playerInfo;
		
		private List<GameObject> _showItemList;
		
		private BattleSceneManager sceneManager;
		
		private static BattleFinishMonoModule _instance = null;
		/// <summary>
		/// Lazy singleton: the first access fetches the module from ModuleManager and runs init on
		/// it. OnDestroy clears the field, so the next access fetches the module again.
		/// </summary>
		public static BattleFinishMonoModule instance { 
			get {
				if(_instance == null)
				{
					_instance = ModuleManager.getModule("BattleFinishMonoView", true) as BattleFinishMonoModule;
					_instance.init();
				}
				return _instance;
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
			
			initWindow("BattleFinishMonoView");
			
			_root = view as BattleFinishMonoView ;
			// Draws the window one layer above MiddleLayer.
			_root.layer = (int)MonoUIInterface.MiddleLayer +1;
			
			_root.addEvent(_root.Btn_ok,Events.MOUSE_CLICK,closeClick);
			playerInfo = GlobalPlayerInfo.instance;
			_showItemList = new List<GameObject>();
			return true;
		}
		
		/// <summary>
		/// 关闭按钮
		/// </summary>
		void closeClick(Events evt)
		{
			Debug.Log("close click");
			// The OK button calls hideComplete directly with a null event, not hide(), so leaving
			// the battle is what takes the window away.
			hideComplete(null);
		}
		
		private void hideComplete(Events evt) {
			Debug.Log("hideComplete");
			
			removeEventListener(Events.VIEW_HIDE_COMPLETE, hideComplete);
			PushMessageModule.instance.hideEffect();
			// Restores normal time before the scene exit starts.
			Time.timeScale = 1;
			SceneManager.OnExitBattleScene(isSuccess);
		}
		
		/// <summary>
		/// 通知统计结果
		/// </summary>
		public void OnNofityBalance(int playTime, int kills, int starNum, MapData mapdata, bool success)
		{
			// With a non-zero try-out gun id and the WeaponTSModule view not yet showing, all
			// arguments go to that module and this window is hidden at once, with nothing stored.
			// Once that view is up, a later call falls through to the normal results display.
			if (GameData.tryOutGunID != 0) {
				if (!WeaponTSModule.instance.isShowView) {
					WeaponTSModule.instance.OnShowTSGun(playTime, kills, starNum, mapdata, success, true);
					immediatelyHide();
					return;
				}
			}
			
			// showFinish, playItemTweenEffect and hideComplete read these fields later.
			isSuccess    = success;
			finishTime   = playTime;
			mapData      = mapdata;
			monsterKills = kills;
			displayStar  = starNum;

			show();
		}
		
		public override void show()
		{
			Debug.Log("Show BattleFinishMonoView");
			// The show-complete listener is only added on a show from the hidden state, so a
			// repeat call while visible does not register it twice.
			if(!isShow)
			{
				
				base.show();
				addEventListener(Events.VIEW_SHOW_COMPLETE, viewShowComplete);
			}
			// Freezes the game under the window. The tween coroutine sets the scale back to 1
			// because its WaitForSeconds waits use scaled time.
			Time.timeScale = 0;
			showFinish();
		}
		
		void showFinish()
		{
			Debug.Log("showFinish");
			
			if(!_root.gameObject.activeSelf)
			{
				_root.gameObject.SetActive(true);
			}
			_root.Task_Title1.text = isSuccess?"突围成功":"突围失败";
			
			// Both reward labels start at "0" for the counter effect, and the OK button stays
			// hidden until the coroutine shows it.
			_root.right_Label_4.text  = "0";
			_root.right_Label_5.text = "0";
			_root.Btn_ok.gameObject.SetActive(false);
			
			PlayerStoreData.Instance.isFinish = true;
			// missionData is indexed with the same positions as playertaskData in the rows below.
			TaskModule.Instance.GetDataByScene(playerInfo.currentMapID, out maptaskData, out playertaskData, out missionData);
			
			// All three rows start hidden. Each filled row is only added to _showItemList here and
			// is activated later by the coroutine.
			hideGameObject(_root.TaskContents1.gameObject);
			hideGameObject(_root.TaskContents2.gameObject);
			hideGameObject(_root.TaskContents3.gameObject);
			_showItemList.Clear();
			
			if(playertaskData.Count!=0)
			{
				// With two task entries, rows 1 and 2 are filled and queued, and row 3 stays
				// hidden.
				if(playertaskData.Count >= 1 && playertaskData[0] != null)
				{
					_showItemList.Add(_root.TaskContents1.gameObject);
							
					_root.Task_Claim1.text = missionData[0].Des;
					if(playertaskData[0].State == TaskState.Finished)
					{
						showGameObject(_root.Task_Finished1.gameObject);
					}else
					{
						hideGameObject(_root.Task_Finished1.gameObject);
					}
					_root.Task_TokenNum1.text = missionData[0].GainGold.ToString();
					_root.Task_Pic1.spriteName = "bg_mission_" + missionData[0].Image;
				}
				
				if(playertaskData.Count >= 2 && playertaskData[1] != null)
				{
					_showItemList.Add(_root.TaskContents2.gameObject);
							
					_root.Task_Claim2.text = missionData[1].Des;
					if(playertaskData[1].State == TaskState.Finished)
					{
						showGameObject(_root.Task_Finished2.gameObject);
					}else
					{
						hideGameObject(_root.Task_Finished2.gameObject);
					}
					_root.Task_TokenNum2.text = missionData[1].GainGold.ToString();
					_root.Task_Pic2.spriteName = "bg_mission_" + missionData[1].Image;
				}
				
				if(playertaskData.Count >= 3 && playertaskData[2] != null)
				{
					_showItemList.Add(_root.TaskContents3.gameObject);
							
					_root.Task_Claim3.text = missionData[2].Des;
					if(playertaskData[2].State == TaskState.Finished)
					{
						showGameObject(_root.Task_Finished3.gameObject);
					}else
					{
						hideGameObject(_root.Task_Finished3.gameObject);
					}
					_root.Task_TokenNum3.text = missionData[2].GainGold.ToString();
					_root.Task_Pic3.spriteName = "bg_mission_" + missionData[2].Image;
				}
			}else
			{
				Debug.Log("playertaskData.Count:" +playertaskData.Count);
			}
		}
		
		void viewShowComplete(Events evt)
		{
			StartCoroutine("playItemTweenEffect");
		}
		
		public override void hide()
		{
			base.hide();
		}
		
		IEnumerator playItemTweenEffect() {
			// Undoes the freeze from show(), or the waits below would never finish.
			Time.timeScale = 1;
			AudioPlayer audio = gameObject.GetComponent<AudioPlayer>();
			if (audio != null && isSuccess) {
				audio.play();
			}
			
			yield return new WaitForSeconds(0.2f);
			
			float delay = 0.3f;
			UITweener tween = null;
			
			if (_showItemList.Count > 0) {
				// Before item i the loop waits i*0.2s, so the waits add up. Items 0, 1 and 2 start
				// at about 0, 0.2 and 0.6s. Each one scales from 1.4 down to 1 over 0.3s with
				// BounceIn.
				for (int i = 0; i < _showItemList.Count; i++) {
					GameObject go = _showItemList[i];
					
					yield return new WaitForSeconds(i*0.2f);
					
					go.SetActive(true);
					go.transform.localScale = Vector3.one*1.4f;
					tween = TweenScale.Begin(go, delay, Vector3.one);
					tween.method = UITweener.Method.BounceIn;
				}
				
				// Lets the last row's 0.3s tween finish.
				yield return new WaitForSeconds(delay);
			}
			
			// On failure both values are 0, so the counter block is skipped and the labels keep
			// "0".
			float exp = isSuccess?mapData.GainExp:0;
			float money = isSuccess?mapData.GainMoney:0;
			float counterDelay = 0.7f;
			if (exp > 0 || money > 0) {
				
				NumberCounterEffect counter = _root.right_Label_4.GetComponent<NumberCounterEffect>();
				// Reuses the label's counter component, or adds one on first use.
				if (counter == null) {
					counter = _root.right_Label_4.gameObject.AddComponent<NumberCounterEffect>();
				}
				counter.showEffect(_root.right_Label_4, 0, exp, 20, counterDelay);
				
				counter = _root.right_Label_5.GetComponent<NumberCounterEffect>();
				if (counter == null) {
					counter = _root.right_Label_5.gameObject.AddComponent<NumberCounterEffect>();
				}
				counter.showEffect(_root.right_Label_5, 0, money, 20, counterDelay);
				
				// Waits 0.7 + 0.6 = 1.3s for the counters before the OK button appears.
				yield return new WaitForSeconds(counterDelay+0.6f);
			}
			
			_root.Btn_ok.gameObject.SetActive(true);
			// The button starts at twice its size and bounces down to normal over 0.3s.
			_root.Btn_ok.gameObject.transform.localScale = Vector3.one*2.0f;
			tween = TweenScale.Begin(_root.Btn_ok.gameObject, delay, Vector3.one);
			tween.method = UITweener.Method.BounceIn;
		}
		
		BattleSceneManager SceneManager
		{
			get {
				// Looked up once from SceneTalkManager and cached.
				if (sceneManager == null) {
					sceneManager = SceneTalkManager.instance.battleSceneManager;
				}
				return sceneManager;
			}
		}
	}
}
