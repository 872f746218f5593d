/*
 * Builds and refreshes the daily task list panel from PlayerStoreData.Instance.dailyTaskData.
 * Start registers the instance in GameData.dailyTaskPanelCenter, then IntiDailyTaskItem despawns
 * any old rows and spawns one pooled row per finished or active task, filling it from the static
 * task table. A row's claim button calls back into getDailyTaskRewardAPC, which pays the reward
 * and then either rebuilds the whole list for gold or updates the claimed row in place for
 * diamonds. Finished rows are also kept in dailyTaskItemCenters, the list that the in-place update
 * searches.
 */
using UnityEngine;
using VelteLix;
using System;
using System.Linq;
using System.Collections.Generic;


public class DailyTaskPanelCenter : MonoBehaviour
{
        /// <summary>
        /// Icon cache filled by GetAchieveIcon; failed loads are not stored.
        /// </summary>
        Dictionary<int, Texture> achieveIconMap = new Dictionary<int, Texture>();
        public UILabel DailyTaskStr_title;
        public GameObject DailyTaskItemPre;
		public Texture2D goldTexture;
		public Texture2D diamondTexture;
		/// <summary>
		/// Static task entries appended by InitDailyTaskItem, which does not clear it, so repeated
		/// calls keep adding.
		/// </summary>
		private List<DailyTask> dailyTasks;
        public List<GameObject> dailyTaskItemList;
		/// <summary>
		/// Only rows of finished tasks, rebuilt with each list refresh; searched when a diamond
		/// reward is claimed.
		/// </summary>
		private List<DailyTaskItemCenter> dailyTaskItemCenters;

        /// <summary>
        /// Registers itself before building rows so that row buttons can reach it through GameData.
        /// </summary>
        void Start()
        {
        	GameData.dailyTaskPanelCenter = this;
        	dailyTasks = new List<DailyTask>();
			dailyTaskItemCenters = new List<DailyTaskItemCenter>();
        	dailyTaskItemList = new List<GameObject>();
        	DailyTaskStr_title.text = StaticGameScripts.GetSceneScript("DailyTaskPanel").GetScript("Title");
			
			IntiDailyTaskItem(PlayerStoreData.Instance.dailyTaskData.dailyTaskData);
        }

        /// <summary>
        /// 初始化日常任务
        /// </summary>
        private void IntiDailyTaskItem(List<DailyTaskData> datas)
        {
			Debug.Log("staticDataCount: " + datas.Count);
			//清空容器
			destroyDailyTaskItemCenter();
            // Old rows are removed first, so this method can run again after a reward claim
            // without duplicating rows; index counts only rows actually spawned.
            int index = 0;
            foreach (DailyTaskData data in datas)
            {
                // Only Finished and Active tasks get a row. Null entries and entries in other states
                // are skipped.
                if (data != null && (data.State == TaskState.Finished || data.State == TaskState.Active))
                {
                    DailyTask dailyTask = StaticGameData.GetDailyTask(data.AchieveId);
					
                    GameObject dailyObj =  GamePool.spawn(DailyTaskItemPre,true);
                    dailyObj.transform.parent = GameObject.Find("DailyTaskUIGrid").transform;
					// Rows stack 140 units apart downward: the third spawned row (index 2) sits at
					// y -280.
					dailyObj.transform.localPosition = new Vector3(0, (-140) * index, -550);
					dailyObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
					dailyObj.transform.localScale = new Vector3(1, 1, 1);
					
					DailyTaskItemCenter item = dailyObj.GetComponent<DailyTaskItemCenter>();
					if (item != null) {
						item.data = data;
					}
                    dailyTaskItemList.Add(dailyObj);
					// Active rows are drawn as not done and Finished ones as done; only Finished
					// rows are kept for the in-place diamond update.
					if (data.State == TaskState.Active) {
						DailyTaskDataToItem(item,data,false);
					} else {
						DailyTaskDataToItem(item,data,true);
						dailyTaskItemCenters.Add(item);
					}
					
					index++;
                }
            }
        }
		
		//删除中心容器;
		private void destroyDailyTaskItemCenter() {
			// Both row lists are reset; spawned rows go back to the pool before the object list is
			// cleared.
			dailyTaskItemCenters = new List<DailyTaskItemCenter>();
			if (null != dailyTaskItemList && dailyTaskItemList.Count > 0) {
				for (int i=0;i<dailyTaskItemList.Count;i++) {
					GamePool.despawn(dailyTaskItemList[i].gameObject);
				}
				dailyTaskItemList.Clear();
			}
		}
		
		//完成的今日任务
		private void DailyTaskDataToItem(DailyTaskItemCenter dailyTask, DailyTaskData data, bool isDailyTask)
		{
			// receiveGift 1 on a finished task shows the claim button; 2 marks it claimed, hiding
			// the button and reward amount and showing the finish icon; any other case shows the
			// progress text instead of the button.
			dailyTask.FinishIcon.GetComponent<UITexture>().enabled = false;
			if (data.State == TaskState.Finished && data.receiveGift == 1) {
				dailyTask.ButtonGetAhReward.gameObject.SetActive(true);
				dailyTask.DoneTime.gameObject.SetActive(false);
			} else if (data.State == TaskState.Finished && data.receiveGift == 2) {
				dailyTask.ButtonGetAhReward.gameObject.SetActive(false);
				dailyTask.DiamondIcon.gameObject.SetActive(false);
				dailyTask.DfiNum.gameObject.SetActive(false);
				dailyTask.FinishIcon.GetComponent<UITexture>().enabled = true;
				dailyTask.DoneTime.gameObject.SetActive(true);
			} else {
				dailyTask.ButtonGetAhReward.gameObject.SetActive(false);
				dailyTask.DoneTime.gameObject.SetActive(true);
			}
			
			// Texts, progress and reward amount come from the static task. ShowProgressBar runs
			// after the visibility changes above and may override the unlit overlay and DoneTime
			// text, and DailyTaskNotDone then sets the overlay last.
			DailyTask temp = StaticGameData.GetDailyTask(data.AchieveId);
			dailyTask.SettingShowWord(temp.Name, temp.Des);
			ShowProgressBar(dailyTask, data, temp);
			dailyTask.DfiNum.text = "X" + temp.GainMoney;
			dailyTask.DailyTaskNotDone(isDailyTask);
			
			//设置钻石和金币的icon
			if (data.moneyType == 0) {
				// moneyType 0 gets the gold icon and any other value the diamond icon; each row
				// gets its own instantiated copy of the texture.
				Texture2D texture = (Texture2D)UnityEngine.Object.Instantiate(goldTexture);
				dailyTask.DiamondIcon.mainTexture = texture;
			} else {
				Texture2D texture = (Texture2D)UnityEngine.Object.Instantiate(diamondTexture);
				dailyTask.DiamondIcon.mainTexture = texture;
			}
		}
		
		//完成后的成就
        private void DailyTaskDataToItem(DailyTaskItemCenter dailyTaskItem, DailyTask dailyTask)
        {
            // Fills a row from the static task alone: with no stored entry ShowProgressBar shows 0
            // out of Value2, and the row is drawn as not done without a claim button.
            dailyTaskItem.SettingShowWord(dailyTask.Name, dailyTask.Des);
            ShowProgressBar(dailyTaskItem, null, dailyTask);
            dailyTaskItem.DfiNum.text = "X" + dailyTask.GainMoney;
            dailyTaskItem.DailyTaskNotDone(false);
            dailyTaskItem.ButtonGetAhReward.gameObject.SetActive(false);//获取奖励按钮
        }
		
		public void getDailyTaskRewardAPC(DailyTaskData data, GameObject btn) {
			// Pays by the static task's MoneyType, not the stored moneyType used for the icon.
			// Gold (0) removes the first stored entry with the same AchieveId and rebuilds every
			// row; diamond (1) marks the matching finished row's data as claimed (receiveGift 2)
			// and updates only that row. Any other type only records the game point, shows the
			// message and refreshes money.
			DailyTask temp = StaticGameData.GetDailyTask(data.AchieveId);
			CommonFunction.gamePointHandle(GamePointState.GET_DAYTASKGIFT,temp.Des);
			CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyGetPriceSuccess"), true);
			if (temp.MoneyType == 0)
			{
				PlayerStoreData.Instance.Gold += temp.GainMoney;
				
				Debug.Log("领取成就奖励后钻石数:" + PlayerStoreData.Instance.Gold);
				for (int i=0;i<PlayerStoreData.Instance.dailyTaskData.dailyTaskData.Count;i++) {
					if (PlayerStoreData.Instance.dailyTaskData.dailyTaskData[i].AchieveId == data.AchieveId) {
						//领取奖励
						PlayerStoreData.Instance.dailyTaskData.dailyTaskData.RemoveAt(i);
						// Runs only when a matching entry was removed; the loop stops at the first
						// match.
						DailyTaskModule.Instance.refreshTask(temp.MoneyType);
						break;
					}
				}
				IntiDailyTaskItem(PlayerStoreData.Instance.dailyTaskData.dailyTaskData);
				
			} else if (temp.MoneyType == 1)
			{
				PlayerStoreData.Instance.Diamond += temp.GainMoney;
				Debug.Log("领取成就奖励后钻石数:" + PlayerStoreData.Instance.Diamond);
				for (int i=0;i<dailyTaskItemCenters.Count;i++) {
					if (dailyTaskItemCenters[i].data.AchieveId == data.AchieveId) {
						//领取奖励
						dailyTaskItemCenters[i].data.receiveGift = 2;
						dailyTaskItemCenters[i].ButtonGetAhReward.gameObject.SetActive(false);//获取奖励按钮
						dailyTaskItemCenters[i].DiamondIcon.gameObject.SetActive(false);
						dailyTaskItemCenters[i].DfiNum.gameObject.SetActive(false);
						dailyTaskItemCenters[i].FinishIcon.GetComponent<UITexture>().enabled = true;
						dailyTaskItemCenters[i].DoneTime.gameObject.SetActive(true);
						break;
					}
				}
			}
			// The money display is refreshed for every reward type.
			CommonFunction.refreshMoney();
		}

        private void ShowProgressBar(DailyTaskItemCenter dailyTaskItem, DailyTaskData data, DailyTask dailyTask)
        {
            // Finished tasks show their finish date as yyyy-MM-dd, or FinishTime as stored if it
            // cannot be parsed.
            if (data != null && data.State == TaskState.Finished)
            {
                // Finished rows hide the unlit overlay and the unclaimed button; the "完成" text is
                // replaced at once by the date.
                dailyTaskItem.notLight.GetComponent<UITexture>().enabled = false;
                dailyTaskItem.ButtonNotGetAhReward.gameObject.SetActive(false);
                dailyTaskItem.DoneTime.text = "完成";
                DateTime doneTime;
                dailyTaskItem.DoneTime.text = DateTime.TryParse(data.FinishTime, out doneTime) ? doneTime.ToString("yyyy-MM-dd") : data.FinishTime;
                dailyTaskItem.DoneTime.color = Color.green;
            }
            else if (data != null)
            {
                dailyTaskItem.notLight.GetComponent<UITexture>().enabled = true;
                dailyTaskItem.ButtonNotGetAhReward.gameObject.SetActive(true);
                // Open tasks show stored progress as Arg/Value2, so Arg 3 and Value2 5 give "3/5".
                int arg = data.Arg;
				
            	//特殊处理胜利场次数量
            	if (dailyTask.MainType == (int)AchieveType.SYSTEM && dailyTask.Type == (int)SystemAchieve.BATTLE_TIME)
            	{
            		arg = 0;
            	}
				
                float barWidth = (float)arg / (float)dailyTask.Value2;
                string str = string.Empty;
                str = arg + "/" + dailyTask.Value2;
                dailyTaskItem.DoneTime.text = str;
            }
            else
            {
                // Without stored data the row reads 0 out of Value2 and the finish icon is hidden.
                dailyTaskItem.notLight.GetComponent<UITexture>().enabled = true;
                dailyTaskItem.ButtonNotGetAhReward.gameObject.SetActive(true);
                
                dailyTaskItem.FinishIcon.GetComponent<UITexture>().enabled = false;
                int arg = 0;
				
            	//特殊处理胜利场次数量
            	if (dailyTask.MainType == (int)AchieveType.SYSTEM && dailyTask.Type == (int)SystemAchieve.BATTLE_TIME)
            	{
            		arg = 0;
            	}
				
                float barWidth = (float)arg / (float)dailyTask.Value2;
                string str = string.Empty;
                str = arg + "/" + dailyTask.Value2;
                dailyTaskItem.DoneTime.text = str;
            }
        }

        /// <summary>
        /// Picks which tasks to list per ShowID, using ids of the form ShowID*10+level. The newest
        /// finished task of a ShowID gives its level; the list then holds that finished task
        /// (ShowID 3 at level 2 gives id 32) and the next level (33), or level 1 (31) for a ShowID
        /// with nothing finished. A task with HideFlag is only included when its stored entry is
        /// Finished; others are included with whatever TryGetDailyTaskData returned.
        /// </summary>
        private List<DailyTaskData> InitDailyTaskItem()
        {
            List<DailyTaskData> dailyTaskDatas = new List<DailyTaskData>();
            Dictionary<int, int> dailyLevel = new Dictionary<int, int>();


            List<DailyTaskData> datas = PlayerStoreData.Instance.dailyTaskData.dailyTaskData;
            List<DailyTaskData> sortByTime = SortByTime(datas);

            // The list is newest first and only the first entry per ShowID is kept, so the level
            // recorded is that of the most recent finished task.
            foreach (DailyTaskData data in sortByTime)
            {
                DailyTask temp = StaticGameData.GetDailyTask(data.AchieveId);
                if (temp != null && !dailyLevel.ContainsKey(temp.ShowID))
                {
                    dailyLevel.Add(temp.ShowID, temp.Level);
                }
            }

            List<int> dailyTaskIndex = new List<int>();
            List<int> showIdList = new List<int>();
            List<DailyTask> sortByShowId = SortByShowId();
            foreach (DailyTask item in sortByShowId)
            {
                // showIdList stops a ShowID from being queued twice; when no next-level task
                // exists, nothing is queued for that ShowID.
                if (dailyLevel.ContainsKey(item.ShowID) && !showIdList.Contains(item.ShowID))
                {
                    DailyTask dailyTask = StaticGameData.GetDailyTask(item.ShowID * 10 + dailyLevel[item.ShowID] + 1);
                    if (dailyTask != null)
                    {
                        dailyTaskIndex.Add(dailyTask.Index);
                        showIdList.Add(dailyTask.ShowID);
                    }
                }
                else if (!showIdList.Contains(item.ShowID))
                {
                    DailyTask dailyTask = StaticGameData.GetDailyTask(item.ShowID * 10 + 1);
                    if (dailyTask != null)
                    {
                        dailyTaskIndex.Add(dailyTask.Index);
                        showIdList.Add(dailyTask.ShowID);
                    }
                }
            }

            // Finished-level tasks are added first, followed by the queued next tasks in ShowID
            // order.
            foreach (int index in dailyLevel.Keys)
            {
                DailyTask dailyTask = StaticGameData.GetDailyTask(index * 10 + dailyLevel[index]);
                DailyTaskData task=PlayerStoreData.Instance.dailyTaskData.TryGetDailyTaskData(index * 10 + dailyLevel[index]);
                dailyTasks.Add(dailyTask);
                if (!dailyTask.HideFlag)
                {
                    dailyTaskDatas.Add(task);
                }
                else if (task != null && task.State == TaskState.Finished)
                {
                    dailyTaskDatas.Add(task);
                }
            }

            foreach (int item in dailyTaskIndex)
            {
                DailyTask dailyTask = StaticGameData.GetDailyTask(item);
                
                DailyTaskData task=PlayerStoreData.Instance.dailyTaskData.TryGetDailyTaskData(item);
                dailyTasks.Add(dailyTask);
                if (!dailyTask.HideFlag)
                {
                    dailyTaskDatas.Add(task);
                }
                else if (task != null && task.State == TaskState.Finished)
                {
                    dailyTaskDatas.Add(task);
                }
            }
			Debug.Log("dailyTasks" + dailyTasks.Count);
            return dailyTaskDatas;
        }

        /// <summary>
        /// Loads Texture/Task/bg_mission_&lt;id&gt; once and serves later calls from the cache; a
        /// failed load returns null and is tried again on the next call because nothing is stored.
        /// </summary>
        public Texture GetAchieveIcon(int id)
        {
            if (!achieveIconMap.ContainsKey(id))
            {
                Texture texture = SceneTools.LoadResources("Texture/Task/bg_mission_" + id) as Texture;
                if (texture != null)
                    achieveIconMap.Add(id, texture);
                else
                    return null;
            }
            return achieveIconMap[id];
        }

        List<DailyTaskData> SortByTime(List<DailyTaskData> list)
        {
            // Keeps only finished tasks, sorted newest first. An unparsable FinishTime sorts as
            // the oldest.
            var result = from m in list where m.State == TaskState.Finished orderby CommonFunction.ReadFinishTime(m.FinishTime) descending select m;
            // Copying the query into a new list evaluates it once and leaves the input list
            // untouched.
            return new List<DailyTaskData>(result);
        }

        private List<DailyTask> SortByShowId()
        {
            List<DailyTask> list = StaticGameData.DailyTaskList;
            // OrderBy is a stable sort, so tasks sharing a ShowID keep their order from
            // StaticGameData.DailyTaskList.
            List<DailyTask> result = list.OrderBy(m => m.ShowID).ToList();
            return result;
        }
}
