/*
 * Builds a paged list of achievement rows in the AchievementView window and pays diamond rewards
 * when a finished row's button is clicked. InitAchieveItem runs once, from monoInit. It fills two
 * parallel lists, the achievements field and achieveDataGolbal, where the same index refers to the
 * same row. The player's finished entries come first, then the next unreached level of each
 * achievement group. getAchievePage slices the current page out of achieveDataGolbal, and
 * IntiAchieveItem destroys the previous rows and builds new ones, indexing achievements with the
 * same page offset. Finished rows are kept in achieveItemCenters, the only list the reward handler
 * searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UnityEngine;

namespace VelteLix
{
    public class AchievementModule : MonoModuleInterface {
        private Events _event;
        private AchievementView _root;
        private GlobalPlayerInfo playerInfo;
        /// <summary>
        /// Static achievement for each row, kept index for index with achieveDataGolbal and filled
        /// only by InitAchieveItem.
        /// </summary>
        private List<Achievement> achievements;
        /// <summary>
        /// Player data for each row, in the same order as achievements; a null entry marks an
        /// achievement the player has no record for.
        /// </summary>
        private List<AchieveData> achieveDataGolbal;
        private List<AchieveData> currentPageDatas;
        /// <summary>
        /// Row objects built for the current page, destroyed before the next page is built.
        /// </summary>
        private List<GameObject> achieveItemListClone;
        /// <summary>
        /// Zero-based page index that starts at 0 and is changed only by the page buttons.
        /// </summary>
        private int currentPage;
        private int totalPage;
        public GameObject AchievementItem;
        /// <summary>
        /// Rows on the current page whose data is Finished; rebuilt with every page and searched by
        /// getAchieveRewardAPC.
        /// </summary>
        private List<AchievementItemCenter> achieveItemCenters;
        private Dictionary<int, Texture> achieveIconMap = new Dictionary<int, Texture>();

        private static AchievementModule _instance = null;
        public static AchievementModule instance {
            get {
                // Fetched lazily from ModuleManager by view name and initialised on first access;
                // OnDestroy clears it, so the next access fetches again.
                if (AchievementModule._instance == null) {
                    AchievementModule._instance = ModuleManager.getModule("AchievementView", true) as AchievementModule;
                    AchievementModule._instance.init();
                }
                return AchievementModule._instance;
            }
        }
        //initial
        private void Start() {
            
            init();
        }
        
        protected override void OnDestroy(){
            base.OnDestroy();
            _instance = null;
        }
        
        protected override bool init() {
            // When base.init reports false, the window is not set up again and monoInit does not
            // run.
            if (!base.init())
                return false;

            initWindow("AchievementView");
            _root = (AchievementView)this.view;
            _root.layer = MonoUIInterface.MiddleLayer;
            monoInit();
            Debug.Log("AchievementModule start");
            return true;
        }

        private void monoInit()
        {          
            // This list is replaced by the result of InitAchieveItem two lines down.
            achieveDataGolbal = new List<AchieveData>();      
            achievements=new List<Achievement>();
            achieveItemCenters=new List<AchievementItemCenter>();
            // The order matters: the rows must exist before getAchievePage slices them, and the
            // slice must exist before IntiAchieveItem draws it.
            achieveDataGolbal = InitAchieveItem();
            getAchievePage();
            IntiAchieveItem(currentPageDatas);

            _root.addEvent(_root.Btn_ClosePanel, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btnPre, Events.MOUSE_CLICK, prePageButtonClick);
            _root.addEvent(_root.btnNext, Events.MOUSE_CLICK, nextPageButtonClick);
            _root.addEvent(_root.btnMission, Events.MOUSE_CLICK, btnMissionClick);
        }

        private List<AchieveData> InitAchieveItem()
        {
            List<AchieveData> achieveDatas=new List<AchieveData>();
            // Maps each group ShowID to the level of its most recently finished entry.
            Dictionary<int, int> showIdValue = new Dictionary<int, int>();

            //一开始不管前面的成就
            List<AchieveData> achdatas = PlayerStoreData.Instance.achieveData.achieveData;
            //降序排序
            List<AchieveData> sortList = SortByTime(achdatas);
            foreach (AchieveData ach in sortList)
            {
                Achievement achievlist = StaticGameData.GetAchievement(ach.AchieveId);
                // The list is newest first, so only the most recent finished entry of each ShowID
                // is kept, even if an older one has a higher level.
                if (achievlist!=null && showIdValue.ContainsKey(achievlist.ShowID)==false)
                {
                    showIdValue.Add(achievlist.ShowID, achievlist.Level);
                }
            }

            //Index排序
            List<int> Achindex=new List<int>();
            // ShowIDs that already have a next-level row, so each group adds at most one.
            List<int> ishaveShowID=new List<int>();
            List<Achievement> achievementList = StaticGameData.AchievementList;
            foreach (Achievement achi in achievementList)
            {
                if (showIdValue.ContainsKey(achi.ShowID) && ishaveShowID.Contains(achi.ShowID)==false)
                {
                    // Ids are looked up as ShowID*10+Level, so ShowID 3 with level 2 finished asks
                    // for 33, the next level. When that id does not exist, nothing is added here,
                    // and the group appears only through its finished row.
                    Achievement  achievlist = StaticGameData.GetAchievement(achi.ShowID * 10 + showIdValue[achi.ShowID]+1);//找到每组成就中等级最小的
                    if (achievlist != null)
                    {
                        // The stored value is the achievement's Index, which the loop further down
                        // passes back to GetAchievement.
                        Achindex.Add((int) achievlist.Index);
                        ishaveShowID.Add(achievlist.ShowID);
                    }
                       
                }
                else if(ishaveShowID.Contains(achi.ShowID) == false)
                {
                    // A group with no finished entry starts at level 1; for example, ShowID 4
                    // looks up 41.
                    Achievement achievlist = StaticGameData.GetAchievement(achi.ShowID * 10 + 1);//找到每组成就中等级最小的
                    if (achievlist != null){
                        Achindex.Add((int) achievlist.Index);
                        ishaveShowID.Add(achievlist.ShowID);
                    }
                    
                }
            }

            //前面的装入
            foreach (int key in showIdValue.Keys)
            {
                // Rebuilds the id of the finished entry (for example 3*10+2 = 32), so the row
                // shows the finished level.
                int aichId = key*10+showIdValue[key];
                Achievement achievlist = StaticGameData.GetAchievement(aichId);
                AchieveData data = PlayerStoreData.Instance.achieveData.TryGetAchieveData(aichId);
                // Both lists are appended together so that the same index always refers to the
                // same row.
                achievements.Add(achievlist);
                achieveDatas.Add(data);
            }

            //后面的装入
            foreach (int key in Achindex)
            {
                Achievement achievlist = StaticGameData.GetAchievement(key);
                // A null result means the player has no record; IntiAchieveItem draws such rows as
                // not yet reached.
                AchieveData data = PlayerStoreData.Instance.achieveData.TryGetAchieveData(key);
                achievements.Add(achievlist);
                achieveDatas.Add(data);
            }
            Debug.Log("achievements"+achievements.Count);
            return achieveDatas;
        }

        private void getAchievePage()
        {    
            // Worked example with a page size of 10, 23 rows and currentPage 2: index is 20, and
            // since 23 <= 30 the loop copies rows 20 to 22.
            int index = currentPage*GameData.achievePageItemCount;    
            int count = 0;
            if(achieveDataGolbal.Count <= index+GameData.achievePageItemCount)      
            {
                // count is the exclusive end index, capped at the number of rows.
                count = achieveDataGolbal.Count;
            }          
            else
            {
                count = index+GameData.achievePageItemCount;
            }
            
            currentPageDatas = new List<AchieveData>();          
            for(int i=index;i<count;i++)
            {
                currentPageDatas.Add(achieveDataGolbal[i]);
            }
        }
        private void IntiAchieveItem(List<AchieveData> datas)
        {
            //清空克隆体
            if(achieveItemListClone != null)
            {
                // Rows from the previous page are destroyed so that pages do not stack.
                foreach(GameObject gameObj in achieveItemListClone)
                {
                    UnityEngine.Object.Destroy(gameObj);
                }
            }
          
            achieveItemListClone = new List<GameObject>();
            achieveItemCenters = new List<AchievementItemCenter>();
            int j = 0;
            // Starts at the page's first row so that achievements[initalInex] matches each entry
            // of the slice.
            int initalInex = currentPage * GameData.achievePageItemCount;//开始显示的位置
            // Vertical distance between rows; row j sits at y = -133*j, so the third row (j = 2)
            // is at -266.
            float partScale = 133f;
            foreach (AchieveData data in datas)
            {
                //此时的achievement还在前面
                Achievement achievement = achievements[initalInex];
                if (data != null)
                {
                    // A row whose data has any other state gets no object, but initalInex and j
                    // still advance below, which leaves an empty slot in the layout.
                    if(data.State == TaskState.Finished || data.State == TaskState.Acceptable)//包括已经领取和没有领取两种情况
                    {
                        GameObject achievePart = GamePool.instance.createGameObject("AchievementItem", true);	
                        GameObjectUtil.show(achievePart);
                        achievePart.transform.parent = GameObject.Find ("UIGridAchieveItem").transform;
                        achievePart.transform.localPosition = new Vector3(0.0f,-1*partScale*j,-550f);
                        achievePart.transform.localRotation = new Quaternion(0, 0, 0, 0);
                        achievePart.transform.localScale = new Vector3(1f, 1f, 1f);
                        achieveItemListClone.Add(achievePart);
                        //成就的一系列操作
                        AchievementItemCenter achieve = achievePart.GetComponent<AchievementItemCenter>();
                        if(achieve!=null)
                        {
                            achieve.data = data;
                        }     
                        if(data.State == TaskState.Finished)//完成成就
                        {
                            AchieveDataToItem(achieve,data,true,achievement);
                            // Only finished rows go into achieveItemCenters, so only they can be
                            // matched by the reward handler.
                            achieveItemCenters.Add(achieve);//已完成的成就加入考虑范围
                        }
                        else//未领取成就
                        {
                            AchieveDataToItem(achieve,data,false,achievement);
                        }
                    }
                }
                else//没有达成条件的成就的设置
                {
                    // With no record for this achievement, the row is drawn with zero progress and
                    // a disabled reward button.
                    GameObject achievePart = GamePool.instance.createGameObject("AchievementItem", true);
                    GameObjectUtil.show(achievePart);
                    if(achievePart == null)
                    {
                        Debug.Log("AchievementItem is null~");
                    }
                    achievePart.transform.parent = GameObject.Find ("UIGridAchieveItem").transform;
                    achievePart.transform.localPosition = new Vector3(0.0f,-1*partScale*j,-550f);
                    achievePart.transform.localRotation = new Quaternion(0, 0, 0, 0);
                    achievePart.transform.localScale = new Vector3(1f, 1f, 1f);
                    achieveItemListClone.Add(achievePart);
                    //成就的一系列操作
                    AchievementItemCenter achieve = achievePart.GetComponent<AchievementItemCenter>();
                    AchieveDataToItem(achieve,achievement);
                }     
                        // Advanced for every entry, drawn or not, to keep the achievements index
                        // and the row position in step with datas.
                        initalInex++;
                        j++;
            }      
        }
        //初始化完成了的成就
        private void AchieveDataToItem(AchievementItemCenter achieve,AchieveData data,bool isActive,Achievement achievement)
        {
            // These are the defaults for a row that still has a reward; the branches below
            // override them according to receiveGift.
            GameObjectUtil.show(achieve.ButtonGetAhReward.gameObject);
			achieve.FinishIcon.gameObject.SetActive(false);
			achieve.DiamondIcon.gameObject.SetActive(true);
			achieve.DfiNum.gameObject.SetActive(true);
			
			// receiveGift 1 means finished with the reward unclaimed, so the button stays
			// clickable. 2 means claimed. Anything else, including Acceptable rows, leaves the
			// button disabled with the done time shown.
			if(data.State == TaskState.Finished && data.receiveGift == 1)
			{
				achieve.ButtonGetAhReward.enabled = true;
				achieve.DoneTime.gameObject.SetActive(false);
			}
			else if(data.State == TaskState.Finished && data.receiveGift == 2)
			{
				//已完成且礼物已领取
				GameObjectUtil.hide(achieve.ButtonGetAhReward.gameObject);
				achieve.ButtonGetAhReward.enabled = false;
				achieve.DiamondIcon.gameObject.SetActive(false);
				achieve.DfiNum.gameObject.SetActive(false);
				achieve.FinishIcon.gameObject.SetActive(true);
				achieve.DoneTime.gameObject.SetActive(true);
			}
			else
			{
				achieve.ButtonGetAhReward.enabled = false;
				achieve.DoneTime.gameObject.SetActive(true);
			}

			//点击领取成就
			if(achieve.ButtonGetAhReward.enabled)
            {
				// The click handler is added only to clickable buttons; it later finds the row
				// through the button's parent.
				_root.addGoEvent(achieve.ButtonGetAhReward.gameObject, Events.MOUSE_CLICK, getAchieveRewardAPC);
            }	
            //设置文字
	    	achieve.SettingShowWord(achievement.Name,achievement.Des);
			// ShowProgressBar runs after the state setup and may change DoneTime and the not-get
			// button again.
			ShowProgressBar(achieve,data,achievement);
			achieve.DfiNum.text ="X" + achievement.GainMoney;
            achieve.AchievePic.spriteName = "bg_mission_"+achievement.Image;
            achieve.ShowStar(achievement.Level);
            achieve.AchieveNotDone(isActive);
        }

        //初始化未完成的成就
        private void AchieveDataToItem(AchievementItemCenter achieve,Achievement achievement)
        {
                //设置文字
	    	    achieve.SettingShowWord(achievement.Name,achievement.Des);
			    // Passing null data makes ShowProgressBar draw 0/Value2.
			    ShowProgressBar(achieve,null,achievement);
			    achieve.DfiNum.text ="X" + achievement.GainMoney;
                achieve.AchievePic.spriteName = "bg_mission_"+achievement.Image;
                // A row with no record shows one star fewer than its level; a level 3 achievement
                // shows 2 stars.
                achieve.ShowStar(achievement.Level-1);
                achieve.AchieveNotDone(false);
                achieve.ButtonGetAhReward.enabled = false;
        }

        //进度条设置
        private void ShowProgressBar(AchievementItemCenter achieve,AchieveData data,Achievement achievement)
        {
			// A finished row hides the bar and shows its finish date in green.
			if(data != null && data.State == TaskState.Finished) //已领取完成
			{
				achieve.Tu_Progressbar.SetActive(false);
				achieve.notLight.GetComponent<UITexture>().enabled = false;
				achieve.ButtonNotGetAhReward.gameObject.SetActive(false);
				achieve.DoneTime.text = "完成";
				// The date, or FinishTime as stored if it cannot be parsed, overwrites the text
				// set just above.
				DateTime doneTime;
				achieve.DoneTime.text = DateTime.TryParse(data.FinishTime, out doneTime) ? doneTime.ToString("yyyy-MM-dd") : data.FinishTime;
                achieve.DoneTime.color = Color.green;
			}
			else if(data != null) //已接取
			{
				achieve.notLight.GetComponent<UITexture>().enabled = true;
                achieve.ButtonNotGetAhReward.gameObject.SetActive(true);
                int Arg = data.Arg;
                // System battle-time achievements always show zero progress instead of the stored
                // Arg.
                if(achievement.MainType == (int)AchieveType.SYSTEM && achievement.Type == (int)SystemAchieve.BATTLE_TIME)
                {
                    Arg = 0;
                }
				// The division is done in float, so a Value2 of zero does not throw. With Arg 3
				// and Value2 10, the bar is 0.3*315 = 94.5 long (a full bar is 315) and the text
				// reads 3/10.
				float progress =(float)Arg/(float)achievement.Value2;
				float barLength = progress*315f;
				string progressText=string.Empty;
					progressText =  Arg + "/" + achievement.Value2;						
				float progressOri = 0;
				if(Arg== 0){
					
				}else{
					progressOri = (float)Arg/(float)achievement.Value2;
				}
				achieve.SettingProgressBarWord(progressText,barLength);
			}
			else //未接取
			{
				achieve.notLight.GetComponent<UITexture>().enabled = true;
                achieve.ButtonNotGetAhReward.gameObject.SetActive(true);
				achieve.FinishIcon.gameObject.SetActive(false);
                // No record means no progress, so this branch always draws 0/Value2 and a
                // zero-length bar.
                int Arg = 0;
                if(achievement.MainType == (int)AchieveType.SYSTEM && achievement.Type == (int)SystemAchieve.BATTLE_TIME)
                {
                    Arg = 0;
                }
				float progress =(float)Arg/(float)achievement.Value2;
				float barLength = progress*315f;
				string progressText=string.Empty;
					progressText =  Arg + "/" + achievement.Value2;						
				float progressOri = 0;
				if(Arg== 0){
					
				}else{
					progressOri = (float)Arg/(float)achievement.Value2;
				}
				achieve.SettingProgressBarWord(progressText,barLength);
			}
        }

        //完成的任务的排序
        private List<AchieveData> SortByTime(List<AchieveData> list)
        {
        // Only finished entries, newest first; an unparsable FinishTime sorts as the oldest.
        var sortList = 
		     	from m in list where m.State==TaskState.Finished
		     	orderby CommonFunction.ReadFinishTime(m.FinishTime) descending
                select m;
        // Materialises the query so that the sort runs once.
        List<AchieveData> li=new List<AchieveData>(sortList);
		return li;     
        }
        //没有完成任务的排序


        private List<Achievement> SortByShowId()
        {
            List<Achievement> achievements = StaticGameData.AchievementList;
            // OrderBy is stable, so achievements that share a ShowID keep their order from
            // AchievementList.
            var sortList = achievements.OrderBy(m => m.ShowID).ToList();
            return sortList;
        }
        public void getAchieveRewardAPC(Events evt)
        {
            // go is the clicked reward button; its parent carries the AchievementItemCenter that
            // holds the row's data.
            GameObject go = (GameObject)evt.data.get("go");
            if(go == null)
            {
                Debug.Log("AchieveRewardClick click go is null");
                return ;
            }
            AchievementItemCenter achieveItem = go.transform.parent.GetComponent<AchievementItemCenter>();
            if(achieveItem == null)
            {
                Debug.Log("AchieveRewardClick click achieveItem is null, " + go.transform.parent.name);
                return ;
            }
            AchieveData data = achieveItem.data;
            Achievement achievement = StaticGameData.GetAchievement(data.AchieveId);
            CommonFunction.gamePointHandle(GamePointState.GET_ACHIEVEGIFT,achievement.Des);

            // The success notice runs before the check for an already-claimed reward, so it also
            // runs on a repeated click.
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyGetPriceSuccess"),true);

            // Only finished rows of the current page are searched; when none matches, no diamonds
            // are paid, but the counter below still drops.
            for (int i = 0; i < achieveItemCenters.Count; i++)
            {
                if (achieveItemCenters[i].data.AchieveId == data.AchieveId)
                {
                    // A repeated claim returns here and leaves isNewAchieveNum unchanged.
                    if(achieveItemCenters[i].data.receiveGift==2)
                    {
                       //已经领取过了 
                        return ;
                    }
                        

                    // The reward is paid, then the row is marked claimed (receiveGift 2), switched
                    // to the claimed look, and the player data is saved, so a later rebuild of the
                    // page takes the claimed branch.
                    PlayerStoreData.Instance.Diamond += achievement.GainMoney;
                    Debug.Log("领取成就奖励后钻石数:"+ PlayerStoreData.Instance.Diamond);
                    CommonFunction.refreshMoney();
                  
                    achieveItemCenters[i].data.receiveGift = 2;
                    achieveItemCenters[i].ButtonGetAhReward.gameObject.SetActive(false);
                    achieveItemCenters[i].DiamondIcon.gameObject.SetActive(false);
                    achieveItemCenters[i].DfiNum.gameObject.SetActive(false);
                    achieveItemCenters[i].FinishIcon.gameObject.SetActive(true);
                    achieveItemCenters[i].DoneTime.gameObject.SetActive(true);
                    PlayerStoreData.Instance.SaveData();
                    break;
                }
            }
            // Counts down the new-achievement counter without going below zero.
            if (PlayerStoreData.Instance.isNewAchieveNum > 0)
                PlayerStoreData.Instance.isNewAchieveNum--;
        }

        //进入mission界面
        private void btnMissionClick(Events evt)
        {
            // Swaps this window for the daily task window.
            this.immediatelyHide();
            DailyTaskNewModule.instance.immediatelyShow();
        }
        //上页
        private void prePageButtonClick(Events evt)
        {
            // Page 0 is the first page, so there is nothing before it.
            if(currentPage <= 0)
            {
                return ;
            }
            currentPage--;
            getAchievePage();
            IntiAchieveItem(currentPageDatas);
        }

        //下页
        private void nextPageButtonClick(Events evt)
        {
            // Stops when the next page would start at or past the end; with 20 rows and a page
            // size of 10, page 1 is the last because 2*10 >= 20.
            if((currentPage + 1) * GameData.achievePageItemCount >= achieveDataGolbal.Count)
            {
                return;
            }
            currentPage++;
            getAchievePage();
            IntiAchieveItem(currentPageDatas);
        }

        //关闭界面
        private void closeClick(Events evt)
        {
            hide();
            // After hiding, hero rotation is turned back on through GameData.eventHandleFunction
            // when one is set.
            this.GoWorkRotateHero();
            
        }
        private void  GoWorkRotateHero()
        {
            if(GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }
        public override void show() {
            base.show();
        }

        public override void hide() {
            base.hide();
        }

    }   
}
