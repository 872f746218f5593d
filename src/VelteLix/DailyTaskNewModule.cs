/*
 * Builds and runs a daily-task screen. Init reads the player's stored daily-task list and creates
 * one pooled row for each task in Active or Finished state. It also wires the close and
 * achievement buttons. Row setup picks which buttons show from State and receiveGift, fills the
 * text and a date or progress label, and sets a gold or diamond icon. Clicking a row's claim
 * button pays the task's reward, updates the stored list, saves, and refreshes the money display.
 * A gold claim removes the task and rebuilds every row, while a diamond claim marks the task
 * received in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace VelteLix
{
	/// <summary>
	/// Screen listing daily tasks in Active or Finished state, where a finished task's gold or
	/// diamond reward can be claimed.
	/// </summary>
	public class DailyTaskNewModule : MonoModuleInterface
	{
		Events _event;
        DailyTaskView _root;
		GlobalPlayerInfo playerInfo;

		/// <summary>
		/// Task icons keyed by id, filled lazily by GetAchieveIcon. Ids whose texture fails to load
		/// are not cached, so they are tried again on the next call.
		/// </summary>
		private Dictionary<int, Texture> achieveIconMap = new Dictionary<int, Texture>();
		public UILabel DailyTaskStr_title;
		public GameObject DailyTaskItemPre;
		/// <summary>
		/// Source textures that DailyTaskDataToItem copies for each row: gold when the stored
		/// moneyType is 0, diamond for any other value.
		/// </summary>
		public Texture2D goldTexture;
		public Texture2D diamondTexture;
		/// <summary>
		/// Reset in monoInit and appended to on every InitDailyTaskItem call; IntiDailyTaskItem
		/// does not read it.
		/// </summary>
		List<DailyTask> dailyTasks;

		private static DailyTaskNewModule _instance = null;
		/// <summary>
		/// On first access the module is fetched from ModuleManager under "DailyTaskView" and
		/// initialised. OnDestroy resets the field to null, so a later access fetches and
		/// initialises it again.
		/// </summary>
		public static DailyTaskNewModule instance
		{
			get{
				if (_instance == null) {
					_instance = ModuleManager.getModule ("DailyTaskView", true) as DailyTaskNewModule;
					_instance.init ();
				} return _instance;
			}
		}
		
		void Start ()
		{
			init ();
		}
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			_instance = null;
		}
		
		/// <summary>
		/// Returns false without building anything when base.init() fails. Otherwise it creates the
		/// view and puts it on the middle layer. It then calls monoInit, which needs _root to be
		/// set already.
		/// </summary>
		protected override bool init ()
		{
			if (!base.init ())
				return false;
			initWindow ("DailyTaskView");
            _root = (DailyTaskView)view;
			_root.layer = MonoUIInterface.MiddleLayer;
			monoInit ();
			Debug.Log ("DailyTaskModule start");
			return true;
		}

		/// <summary>
		/// Every row GameObject created by IntiDailyTaskItem, in display order.
		/// destroyDailyTaskItemCenter destroys and clears these before a rebuild.
		/// </summary>
		public List<GameObject> dailyTaskItemList;
		/// <summary>
		/// Holds only rows of Finished tasks; the diamond claim path searches this list to update
		/// the claimed row.
		/// </summary>
		private List<DailyTaskItemCenter> dailyTaskItemCenters;
		/// <summary>
		/// The lists are created before IntiDailyTaskItem runs, because it adds to them and
		/// destroyDailyTaskItemCenter reads dailyTaskItemList.
		/// </summary>
		private void monoInit ()
		{
			dailyTasks = new List<DailyTask>();
			dailyTaskItemCenters = new List<DailyTaskItemCenter> ();
			dailyTaskItemList = new List<GameObject> ();
			IntiDailyTaskItem (PlayerStoreData.Instance.dailyTaskData.dailyTaskData);
			_root.addEvent (_root.Btn_ClosePanel, Events.MOUSE_CLICK, closeClick);
			_root.addEvent (_root.btnAch, Events.MOUSE_CLICK, btnAchieveClick);
		}

		/// <summary>
		/// Rebuilds every row from the given list. Only tasks in Active or Finished state get a row,
		/// and rows are stacked 140 units apart, so the third shown row sits at y = -280.
		/// </summary>
		private void IntiDailyTaskItem(List<DailyTaskData> datas)
		{
			Debug.Log ("staticDataCount: " + datas.Count);
			// Old rows are destroyed first, so repeated calls, such as the one after a gold claim,
			// do not stack duplicate rows.
			destroyDailyTaskItemCenter ();
			// i counts only rows actually shown, so skipped null or other-state entries leave no
			// gap in the layout.
			int i = 0;
			foreach (DailyTaskData data in datas) 
			{
				if (data != null)
				{
					if(data.State == TaskState.Finished || data.State == TaskState.Active)
					{
						DailyTask dailyTask = StaticGameData.GetDailyTask(data.AchieveId);
						// Rows come from the pool under "DailyMissionItem" and are parented to the
						// view's grid. Position, rotation and scale are set explicitly after
						// parenting.
						GameObject dailyTaskObj = GamePool.instance.createGameObject("DailyMissionItem", true, null);
						GameObjectUtil.show(dailyTaskObj);
						dailyTaskObj.transform.parent = _root.UIGridDailyMissionItem.transform;
						dailyTaskObj.transform.localPosition = new Vector3(0.0f, -140 * i, -550.0f);
						dailyTaskObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
                        dailyTaskObj.transform.localScale =  new Vector3(1, 1, 1);

						DailyTaskItemCenter dailyTaskItemCenter = dailyTaskObj.GetComponent<DailyTaskItemCenter> ();
						if(dailyTaskItemCenter != null)
						{
							dailyTaskItemCenter.data = data;
						}
						dailyTaskItemList.Add (dailyTaskObj);							
						// Active rows are set up with isDailyTask false and Finished rows with
						// true. Only Finished rows are kept in dailyTaskItemCenters for the
						// diamond claim path.
						if(data.State == TaskState.Active)
						{
							DailyTaskDataToItem(dailyTaskItemCenter, data, false);
						} else 
						{
							DailyTaskDataToItem(dailyTaskItemCenter, data, true);
							dailyTaskItemCenters.Add(dailyTaskItemCenter);
						}
						i++;
					}
				}
			}
		}

		/// <summary>
		/// Also replaces dailyTaskItemCenters with an empty list, so after a rebuild it holds only
		/// rows created in that rebuild.
		/// </summary>
		private void destroyDailyTaskItemCenter(){
			dailyTaskItemCenters = new List<DailyTaskItemCenter> ();
			if (dailyTaskItemList != null && dailyTaskItemList.Count > 0) {
				for(int i = 0; i < dailyTaskItemList.Count; i++)
				{
					GameObject.Destroy(dailyTaskItemList[i].gameObject);
				}
				dailyTaskItemList.Clear();
			}
		}

		/// <summary>
		/// Picks one of three states from State and receiveGift. Finished with receiveGift 1 shows
		/// the claim button. Finished with 2 hides both buttons, shows the finish icon and hides
		/// the reward amount. Anything else, Active included, shows the not-claimable button. It
		/// then fills the name, description, date or progress, and the amount, e.g. "X50" for
		/// GainMoney 50.
		/// </summary>
		private void DailyTaskDataToItem (DailyTaskItemCenter dailyTask, DailyTaskData data, bool isDailyTask)
		{
			// The claim handler is attached to every row, including rows whose claim button is
			// hidden.
			_root.addGoEvent (dailyTask.ButtonGetAhReward.gameObject, Events.MOUSE_CLICK, getDailyTaskRewardAPC);
            GameObjectUtil.hide(dailyTask.FinishIcon.gameObject);

			if (data.State == TaskState.Finished && data.receiveGift == 1) {
                Debug.Log("~~~~~~~~~~~~~~~~~~~~~~1");
				GameObjectUtil.show(dailyTask.ButtonGetAhReward.gameObject);
				GameObjectUtil.hide(dailyTask.ButtonNotGetAhReward.gameObject);
				dailyTask.DoneTime.gameObject.SetActive(false);
			}
			else if (data.State == TaskState.Finished && data.receiveGift == 2) {
                Debug.Log("~~~~~~~~~~~~~~~~~~~~~~2");
				GameObjectUtil.hide(dailyTask.ButtonGetAhReward.gameObject);
				GameObjectUtil.hide(dailyTask.ButtonNotGetAhReward.gameObject);
				GameObjectUtil.show(dailyTask.FinishIcon.gameObject);
				dailyTask.DiamondIcon.gameObject.SetActive(false);
				dailyTask.DfiNum.gameObject.SetActive(false);
				dailyTask.DoneTime.gameObject.SetActive(true);
			}
			else {
                Debug.Log("~~~~~~~~~~~~~~~~~~~~~~3");
				GameObjectUtil.hide(dailyTask.ButtonGetAhReward.gameObject);
				GameObjectUtil.show(dailyTask.ButtonNotGetAhReward.gameObject);
				dailyTask.DoneTime.gameObject.SetActive(true);
			}
            DailyTask daily = StaticGameData.GetDailyTask(data.AchieveId);
			dailyTask.SettingShowWord (daily.Name, daily.Des);
			ShowProgressBar (dailyTask, data, daily);
			dailyTask.DfiNum.text = "X" + daily.GainMoney;
			dailyTask.DailyTaskNotDone (isDailyTask);
			if (data.moneyType == 0) {
				// Each row gets its own instantiated copy of the texture rather than the shared
				// source asset.
				Texture2D go = (Texture2D)Texture2D.Instantiate (goldTexture);
				dailyTask.DiamondIcon.mainTexture = go;
			}else {
				Texture2D dia = (Texture2D)Texture2D.Instantiate (diamondTexture);
				dailyTask.DiamondIcon.mainTexture = dia;
			}
		}

		/// <summary>
		/// Finds the row from the clicked object's parent and looks up the task's static config.
		/// The branch is chosen by the config's MoneyType, not the stored moneyType used for the
		/// icon. A MoneyType other than 0 or 1 pays nothing but still saves and refreshes money.
		/// </summary>
		private void getDailyTaskRewardAPC (Events evt)
		{
			GameObject go = evt.data.get ("go") as GameObject;

			if (go == null) {
				Debug.Log ("AchieveRewardClick click go is null");
				return;
			}

			// The clicked button must be a direct child of the row object that carries
			// DailyTaskItemCenter.
			DailyTaskItemCenter dailyTaskItemCenter = go.transform.parent.GetComponent<DailyTaskItemCenter> ();
			if (dailyTaskItemCenter == null) {
				Debug.Log ("dailyTaskItemCenterClick click dailyTaskItemCenter is null, " + go.transform.parent.name);
				return ;
			}

			DailyTaskData data = dailyTaskItemCenter.data;
			DailyTask dailyTask = StaticGameData.GetDailyTask(data.AchieveId);

            // Runs before any check below, so the point is recorded even when the diamond branch
            // returns early.
            CommonFunction.gamePointHandle(GamePointState.GET_DAYTASKGIFT, dailyTask.Des);
			if (dailyTask.MoneyType == 0) {
				// Gold is added, then only the first stored entry with this AchieveId is removed
				// and DailyTaskModule refreshes tasks for this money type. The whole list is
				// rebuilt afterwards from the shortened data.
				PlayerStoreData.Instance.Gold += dailyTask.GainMoney;
				CommonFunction.ShowSuccess (StaticGameScripts.GetSceneScript("Shop").GetScript("BuyGetPriceSuccess"), true);
				Debug.Log ("领取成就奖励后钻石数:" + PlayerStoreData.Instance.Gold);
				for (int i = 0; i < PlayerStoreData.Instance.dailyTaskData.dailyTaskData.Count; i++) {
						if (PlayerStoreData.Instance.dailyTaskData.dailyTaskData [i].AchieveId == data.AchieveId) {
							PlayerStoreData.Instance.dailyTaskData.dailyTaskData.RemoveAt (i);
							DailyTaskModule.Instance.refreshTask(dailyTask.MoneyType);
							break;
						}
				}
				IntiDailyTaskItem (PlayerStoreData.Instance.dailyTaskData.dailyTaskData);
			} else if (dailyTask.MoneyType == 1) {
				Debug.Log("领取成就奖励后钻石数1:" + dailyTaskItemCenter.data.State.ToString());
				
				// A row already Finished with receiveGift 2 returns silently, before any stored
				// data or balance changes.
				if (dailyTaskItemCenter.data.State == TaskState.Finished &&
				    dailyTaskItemCenter.data.receiveGift == 2) {
					return;
				}

                // Stored entries are walked in order. If an entry with this AchieveId was already
                // received, a message is shown and the click ends. Otherwise each match is marked
                // Finished with receiveGift 2.
                for (int i = 0; i < PlayerStoreData.Instance.dailyTaskData.dailyTaskData.Count; i++) {
					if (PlayerStoreData.Instance.dailyTaskData.dailyTaskData [i].AchieveId == data.AchieveId) {                       
                        if (PlayerStoreData.Instance.dailyTaskData.dailyTaskData[i].State == TaskState.Finished &&
                            PlayerStoreData.Instance.dailyTaskData.dailyTaskData[i].receiveGift == 2) {
							Debug.Log("领取成就奖励后钻石数2:" + PlayerStoreData.Instance.dailyTaskData.dailyTaskData[i].State.ToString());
							CommonFunction.pushMessage("您已经领取过奖励啦！", true, false, true);
							return;
						}
						Debug.Log("领取成就奖励后钻石数3:" + PlayerStoreData.Instance.dailyTaskData.dailyTaskData [i].State.ToString());
                        PlayerStoreData.Instance.dailyTaskData.dailyTaskData[i].State = TaskState.Finished;
                        PlayerStoreData.Instance.dailyTaskData.dailyTaskData[i].receiveGift = 2;
					}
				}
                
				// Diamonds are paid only after the stored list is updated. The row then switches
				// to its received look in place, without a rebuild.
				CommonFunction.ShowSuccess (StaticGameScripts.GetSceneScript("Shop").GetScript("BuyGetPriceSuccess"), true);
				dailyTaskItemCenter.data.State = TaskState.Finished;
				PlayerStoreData.Instance.Diamond += dailyTask.GainMoney;
				GameObjectUtil.hide(dailyTaskItemCenter.ButtonGetAhReward.gameObject);
				GameObjectUtil.show(dailyTaskItemCenter.FinishIcon.gameObject);
				Debug.Log("领取成就奖励后钻石数:" + PlayerStoreData.Instance.Diamond);
				// Only the first Finished row with this AchieveId is updated. Its claim button's
				// BoxCollider is disabled so it cannot be clicked again.
				for (int i = 0; i < dailyTaskItemCenters.Count; i++) {
						if (dailyTaskItemCenters [i].data.AchieveId == data.AchieveId) {
						dailyTaskItemCenters [i].data.receiveGift = 2;
						dailyTaskItemCenters [i].ButtonGetAhReward.transform.GetComponent<BoxCollider>().enabled = false;
						dailyTaskItemCenters [i].DiamondIcon.gameObject.SetActive (false);
						dailyTaskItemCenters [i].DfiNum.gameObject.SetActive (false);
						dailyTaskItemCenters [i].FinishIcon.GetComponent<UITexture>().enabled = true;
						dailyTaskItemCenters [i].DoneTime.gameObject.SetActive(true);
							break;
						}
				}
			}
			// Both paying branches reach the save here; the early returns above skip it.
			PlayerStoreData.Instance.SaveData ();
			CommonFunction.refreshMoney ();
		}

		/// <summary>
		/// Finished tasks show their finish date as yyyy-MM-dd, or FinishTime as stored if it cannot
		/// be parsed. Other tasks show Arg over Value2, for example "3/5".
		/// </summary>
		private void ShowProgressBar (DailyTaskItemCenter dailyTaskItem, DailyTaskData data, DailyTask dailyTask)
		{		
			if (data != null && data.State == TaskState.Finished) {
                dailyTaskItem.notLight.GetComponent<UITexture>().enabled = false;
                dailyTaskItem.ButtonNotGetAhReward.enabled = true;
                dailyTaskItem.DoneTime.text = "完成";
                DateTime doneTime;
                dailyTaskItem.DoneTime.text = DateTime.TryParse(data.FinishTime, out doneTime) ? doneTime.ToString("yyyy-MM-dd") : data.FinishTime;
				dailyTaskItem.DoneTime.color = Color.green;
			}else if (data != null) {
                dailyTaskItem.notLight.GetComponent<UITexture>().enabled = true;
                dailyTaskItem.ButtonNotGetAhReward.enabled = true;
                int value = data.Arg;
                // For SYSTEM tasks of type BATTLE_TIME the shown count is forced to 0, so such a
                // task reads like "0/5" whatever Arg holds.
                if (dailyTask.MainType == (int)AchieveType.SYSTEM && dailyTask.Type == (int)SystemAchieve.BATTLE_TIME) {
					value = 0;
				}
				float deffnum = (float)value/(float)dailyTask.Value2;
				string progress = string.Empty;
				progress = value + "/" + dailyTask.Value2;
				dailyTaskItem.DoneTime.text = progress;

			}else {
                // With no data the label always reads 0 over Value2, and the finish icon's texture
                // is disabled.
                dailyTaskItem.notLight.GetComponent<UITexture>().enabled = true;
                dailyTaskItem.ButtonNotGetAhReward.enabled = true;
                dailyTaskItem.FinishIcon.GetComponent<UITexture>().enabled = false;
                int value = 0;
                if (dailyTask.MainType == (int)AchieveType.SYSTEM && dailyTask.Type == (int)SystemAchieve.BATTLE_TIME)
                {
                    value = 0;
                }
                float deffnum = (float)value / (float)dailyTask.Value2;
                string progress = string.Empty;
                progress = value + "/" + dailyTask.Value2;
                dailyTaskItem.DoneTime.text = progress;
			}

		}

		/// <summary>
		/// For each ShowID that has Finished stored entries, savedData keeps the Level of the most
		/// recently finished one. Each ShowID then gets one next task: with ShowID 3 and saved
		/// Level 2 that is id 3*10+2+1 = 33, and with nothing saved it is id 31. Non-hidden tasks
		/// are listed even with no stored entry, so the result can hold nulls. Hidden tasks are
		/// listed only when stored and Finished.
		/// </summary>
		private List<DailyTaskData> InitDailyTaskItem ()
		{
			List<DailyTaskData> list = new List<DailyTaskData>();
			Dictionary<int,int> savedData = new Dictionary<int, int>();
			List<DailyTaskData> searchList = PlayerStoreData.Instance.dailyTaskData.dailyTaskData;
			List<DailyTaskData> sortedList = SortByTime(searchList);
			foreach(DailyTaskData dailyTaskData in sortedList){
				DailyTask config = StaticGameData.GetDailyTask(dailyTaskData.AchieveId);
				if(config != null && !savedData.ContainsKey(config.ShowID)){
					savedData.Add(config.ShowID,config.Level);
				}
			}

			List<int> firstTasks = new List<int>();
			List<int> taskTag = new List<int>();
			List<DailyTask> sortList = SortByShowId();
			foreach(DailyTask dailyTask in sortList)
			{
				if(savedData.ContainsKey(dailyTask.ShowID) && !taskTag.Contains(dailyTask.ShowID)){
					// If the next level does not exist, the ShowID stays untagged but still never
					// falls back to the first-level lookup, because this branch is taken again.
					DailyTask nextLevelTask = StaticGameData.GetDailyTask(dailyTask.ShowID *10 +savedData[dailyTask.ShowID] +1);
						if(nextLevelTask!=null){
							firstTasks.Add(nextLevelTask.Index);
							taskTag.Add(nextLevelTask.ShowID);
						}
				}else if(!taskTag.Contains(dailyTask.ShowID)){
					DailyTask smallTask = StaticGameData.GetDailyTask(dailyTask.ShowID * 10 + 1);
						if(smallTask != null){
							firstTasks.Add(smallTask.Index);
							taskTag.Add(smallTask.ShowID);
						}
				}
			}
			foreach(int key in savedData.Keys){
				DailyTask s_dt = StaticGameData.GetDailyTask(key *10 +savedData[key]);
				DailyTaskData s_data = PlayerStoreData.Instance.dailyTaskData.TryGetDailyTaskData(key *10 +savedData[key]);
				dailyTasks.Add(s_dt);
				if(!s_dt.HideFlag){
					list.Add(s_data);
				}else {
					if(s_data != null && s_data.State == TaskState.Finished)
						list.Add(s_data);
				}
			}
			foreach(int dKey in firstTasks)
			{
				// The next task is looked up again by its Index, which was stored in firstTasks
				// above.
				DailyTask f_dt = StaticGameData.GetDailyTask(dKey);
				DailyTaskData f_data = PlayerStoreData.Instance.dailyTaskData.TryGetDailyTaskData(dKey);
				dailyTasks.Add(f_dt);
				if(!f_dt.HideFlag){
					list.Add(f_data);
				}else {
					if(f_data != null && f_data.State == TaskState.Finished)
						list.Add(f_data);
				}
			}
			Debug.Log ("dailyTasks" + dailyTasks.Count);
			return list;
		}

		/// <summary>
		/// Loads "Texture/Task/bg_mission_" plus the id, e.g. bg_mission_4 for id 4, caches it and
		/// returns it. Returns null when loading fails.
		/// </summary>
		public Texture GetAchieveIcon (int id)
		{
			if (!achieveIconMap.ContainsKey(id)) {
				Texture achieveTexture = SceneTools.LoadResources("Texture/Task/bg_mission_" + id ) as Texture;
				if (achieveTexture != null)
					achieveIconMap.Add (id, achieveTexture);
				else
					return null;
			}
			return achieveIconMap [id];
		}
		
		private List<DailyTaskData> SortByTime (List<DailyTaskData> list)
		{
			// Unfinished entries are dropped. An unparsable FinishTime sorts as the oldest.
			var sortedQuery = list.Where(m =>m.State == TaskState.Finished).OrderByDescending(m=>CommonFunction.ReadFinishTime(m.FinishTime));
			return new List<DailyTaskData>(sortedQuery);
		}

		/// <summary>
		/// Returns a new list of all static daily tasks ordered by ShowID. OrderBy is stable, so
		/// tasks that share a ShowID keep their static order.
		/// </summary>
		private List<DailyTask> SortByShowId ()
		{
			List<DailyTask> dailyTurkList = StaticGameData.DailyTaskList;
			List<DailyTask> dailyList =  dailyTurkList.OrderBy(m => m.ShowID).ToList();
			return dailyList;
		}
		
		/// <summary>
		/// Hides this screen at once and shows the achievement screen in its place.
		/// </summary>
		void btnAchieveClick (Events evt)
		{
			immediatelyHide ();
			AchievementModule.instance.immediatelyShow ();
		}

		/// <summary>
		/// Hides the screen, then re-enables hero rotation when an event handler is set.
		/// </summary>
		void closeClick (Events evt)
		{
            hide();
            GoWorkRotateHero();
		}

        private void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

		public override void show ()
		{
			base.show ();
		}
		
		public override void hide ()
		{
			base.hide ();
		}

	}
}
