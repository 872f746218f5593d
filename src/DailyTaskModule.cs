/*
 * Keeps the player's daily task set and its progress. DailyTaskInit rebuilds the set when the
 * stored list is empty or when the saved refresh stamp falls on another day. A rebuild picks one
 * task of money type 1 and up to three of money type 0 from the saved refresh list, and never
 * picks two that share both MainType and Type. The event handlers mirror AchieveModule's over the
 * static daily task table, but they only touch definitions for which GetDailyTaskData returns a
 * record. They finish tasks through OnDailyTask, which reports a game point and flags the record
 * instead of showing a notification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

/// <summary>
/// 每日任务逻辑处理
/// </summary>
public class DailyTaskModule
{
    #region 单件

    /// <summary>
    /// Store reference cached by DailyTaskInit; the event handlers read the store through
    /// MyDailyTask instead.
    /// </summary>
    private DailyTaskStoreData m_DailyTaskData;
    static DailyTaskModule m_DailyTaskModule;

    public DailyTaskModule()
	{
    }

    /// <summary>
    /// Created on first access; the public constructor can also make separate instances, each with
    /// its own m_DailyTaskData.
    /// </summary>
    public static DailyTaskModule Instance
    {
        get
        {
            if (null == m_DailyTaskModule)
            {
                m_DailyTaskModule = new DailyTaskModule();
            }
            return m_DailyTaskModule;
        }
    }
    #endregion

    #region 属性

    /// <summary>
    /// Always true, so the refresh check in DailyTaskInit is gated only by m_DailyChecked.
    /// </summary>
    public bool IsActive
    {
        get
        {
			return true;
        }
    }
    /// <summary>
    /// DailyTask definitions from StaticGameData.DailyTaskList. Handlers scan all of them, and the
    /// saved-record lookup decides which ones move.
    /// </summary>
    private List<DailyTask> StaticAchieveData
    {
        get
        {
            return StaticGameData.DailyTaskList;
        }
    }

    private DailyTaskStoreData MyDailyTask
    {
        get
        {
            return PlayerStoreData.Instance.dailyTaskData;
        }
    }

    #endregion

    #region init and refresh
    private bool m_DailyChecked = false;
    /// <summary>
    /// Always returns true; the result does not tell whether a refresh happened.
    /// </summary>
    public bool DailyTaskInit()
    {
		Debug.Log("刷新任务");
        string taskString = string.Empty;
        //检查历史任务
        PlayerStoreData.Instance.dailyTaskData.checkDailyTaskRefreshData();
        //第一次进入,或已刷新
        this.m_DailyTaskData = PlayerStoreData.Instance.dailyTaskData;
        // A missing or empty task list triggers an immediate rebuild and stamp without the date
        // comparison.
        if (this.m_DailyTaskData == null
            || this.m_DailyTaskData.dailyTaskData == null
            || this.m_DailyTaskData.dailyTaskData.Count < 1)
        {
            this.CheckTask();
            // The stamp is internet time shifted back three hours, which moves the day change to
            // 03:00 on that clock: 02:30 counts as 23:30 of the day before and keeps that day's
            // set.
            DateTime newTime = NetTime.NTPTimeClient.GetInternetTime().AddHours(-3);
            this.m_DailyTaskData.flushDailyTaskTime = newTime.ToString();
            for (int i = 0; i < PlayerStoreData.Instance.dailyTaskData.dailyTaskData.Count; i++)
            {
                // Logs the chosen ids joined with '#', for example 12#7#30#41#.
                taskString = taskString + PlayerStoreData.Instance.dailyTaskData.dailyTaskData[i].AchieveId + "#";
            }
            Debug.Log("当前任务id：" + taskString);
            return true;
        }
        //检查刷新时间
        if (!this.m_DailyChecked && this.IsActive)
        {
            string flushTime = this.m_DailyTaskData.flushDailyTaskTime;
            // Uses the same three-hour shift as the first-run stamp, so both sides of the day
            // comparison share one boundary.
            DateTime dateTime = NetTime.NTPTimeClient.GetInternetTime().AddHours(-3);
            if (flushTime == null || flushTime == string.Empty)
            {
                // A blank stamp counts as a new day.
                this.CheckTask();
                this.m_DailyTaskData.flushDailyTaskTime = dateTime.ToString();
            }
            else
            {
                DateTime lastFlushTime;
                // Comparing only DayOfYear treats the same date in different years as no change.
                // A stamp that cannot be read is treated as a new day.
                if (!DateTime.TryParse(flushTime, out lastFlushTime) || dateTime.DayOfYear != lastFlushTime.DayOfYear)
                {
                    this.CheckTask();
                    // The stamp is written with DateTime.ToString in the current culture and read
                    // back with TryParse, so both must run under the same culture for the
                    // comparison to hold.
                    this.m_DailyTaskData.flushDailyTaskTime = dateTime.ToString();
                }
            }
        }
        for (int i = 0; i < PlayerStoreData.Instance.dailyTaskData.dailyTaskData.Count; i++)
        {
            taskString = taskString + PlayerStoreData.Instance.dailyTaskData.dailyTaskData[i].AchieveId + "#";
        }
        Debug.Log("当前任务id：" + taskString);

        return true;
    }

    /// <summary>
    /// Rebuilds from scratch: the old list is replaced before picking, so checkCommonType only sees
    /// tasks chosen during this pass.
    /// </summary>
    private void CheckTask()
    {
		Debug.Log("刷新每日任务CheckTask()");
        //刷新任务存储
        PlayerStoreData.Instance.dailyTaskData.dailyTaskData = new List<DailyTaskData>();
        //首先刷新大类的任务
        this.refreshTask(1);
        //刷新3个小类的任务
        for (int i = 0; i < 3; i++)
        {
            // Each call adds at most one task, so after the money type 1 pick and these three the
            // set holds between zero and four tasks.
            this.refreshTask(0);
        }
        //配置记录状态
        PlayerStoreData.Instance.dailyTaskData.orderDailyTaskRefreshData();
        //提示有新任务
        PlayerStoreData.Instance.isNewTask = true;
    }

    /// <summary>
    /// 刷新任务
    /// </summary>
    public void refreshTask(int moneyType)
    {
        //获取任务的刷新记录
        DailyTaskRefreshData dailyTaskRefreshData = null;
        // Walks the refresh list in order and takes the first entry that meets four tests:
        // refreshCount is 0, the static task exists, MoneyType matches, and no chosen task has the
        // same MainType/Type pair. For a given list the pick is therefore always the same.
        for (int i = 0; i < PlayerStoreData.Instance.dailyTaskData.dailyTaskRefreshList.Count; i++)
        {
            dailyTaskRefreshData = PlayerStoreData.Instance.dailyTaskData.dailyTaskRefreshList[i];
            //租赁次数未满
            if (dailyTaskRefreshData.refreshCount == 0)
            {
                //租赁的内容
                DailyTask dailyTask = StaticGameData.GetDailyTask(dailyTaskRefreshData.index);
				if(dailyTask == null)
					continue;
                if (dailyTask.MoneyType == moneyType)
                {
                    //判断当前的任务是否与实力有类型一致的任务(甚至相同)
                    if (this.checkCommonType(dailyTask))
                    {
                        DailyTaskData data = new DailyTaskData();
                        data.AchieveId = dailyTaskRefreshData.index;
                        data.State = TaskState.Active;
                        data.moneyType = moneyType;
                        PlayerStoreData.Instance.dailyTaskData.dailyTaskData.Add(data);
                        // Raising refreshCount keeps the later calls in the same CheckTask pass
                        // from choosing this entry again.
                        PlayerStoreData.Instance.dailyTaskData.dailyTaskRefreshList[i].refreshCount++;
						PlayerStoreData.Instance.isNewTask = true;
						// Stops after one pick per call.
						break;
                    }
                }
                else
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// 检查当前任务是否与实力有类型一致的任务(甚至相同)
    /// </summary>
    private bool checkCommonType(DailyTask dailyTask)
    {
        // Returns false as soon as a chosen task shares both MainType and Type with the candidate,
        // and true otherwise, including when nothing has been chosen yet.
        DailyTask _dailyTask = null;
		int index = 0;
        for (int i = 0; i < PlayerStoreData.Instance.dailyTaskData.dailyTaskData.Count; i++)
        {
			index = PlayerStoreData.Instance.dailyTaskData.dailyTaskData [i].AchieveId;
            _dailyTask = StaticGameData.GetDailyTask(index);
            if (dailyTask.MainType == _dailyTask.MainType && dailyTask.Type == _dailyTask.Type)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 成就
    /// <summary>
    /// A kill advances KILL_MON entries, and for DamageType.SceneObj also KILL_BOX entries;
    /// definitions without a saved record are dropped inside OnAddCount.
    /// </summary>
    public void OnKillMonster(DamageType dmgType)
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.BATTLE)
            {
                if (data.Type == (int)BattleAchieve.KILL_MON)
                {
                    this.OnAddCount(data);
                }
                else if (data.Type == (int)BattleAchieve.KILL_BOX && dmgType == DamageType.SceneObj)
                {
                    this.OnAddCount(data);
                }
            }
        }
    }

    /// <summary>
    /// Counts one per call for DESTORY_BOX definitions that have a saved record.
    /// </summary>
    public void OnDestoryObj()
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.BATTLE && data.Type == (int)BattleAchieve.DESTORY_BOX)
            {
                OnAddCount(data);
            }
        }
    }

    public void OnUseItem()
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.BATTLE && data.Type == (int)BattleAchieve.BATTLE)
            {
                OnAddCount(data);
            }
        }
    }

    public void OnUseSkill()
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.BATTLE && data.Type == (int)BattleAchieve.USE_SKILL)
            {
                OnAddCount(data);
            }
        }
    }

    /// <summary>
    /// Main type 2 is matched by raw number as in AchieveModule. Sub type 1 matches Value1 to the
    /// map id, sub type 2 needs HpPercent above zero and at most Value1 percent, and sub type 3
    /// needs time of at least Value1.
    /// </summary>
    public void OnCompleteScene(int mapId, float HpPercent, float time)
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == 2)
            {
                if (data.Type == 1)
                {
                    if (data.Value1 == mapId)
                    {
                        OnAddCount(data);
                    }
                }
                else if (data.Type == 2)
                {
                    // With Value1 = 50 the limit is 0.50, so finishing at 0.40 counts and
                    // finishing at 0.0 does not.
                    if (HpPercent <= data.Value1 / 100.0f && HpPercent != 0.0f)
                    {
                        OnAddCount(data);
                    }
                }
                else if (data.Type == 3)
                {
                    if (time >= data.Value1)
                    {
                        OnAddCount(data);
                    }
                }
            }
        }
    }

    #endregion

    #region 资源成就
    /// <summary>
    /// The gold amount is added as the increment, not one per call.
    /// </summary>
    public void OnGetGold(int gold)
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.MERCHANDIZE && data.Type == (int)Merchan.GET_GOLD)
            {
                OnAddCount(data, gold);
            }
        }
    }


    public void OnGetWeapon(int weaponid = 0)
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.MERCHANDIZE && data.Type == (int)Merchan.GET_WEAPON)
            {
                // Definitions without a saved record are skipped, as are finished ones.
                DailyTaskData saveData = MyDailyTask.GetDailyTaskData(data.Index);
				if(saveData == null){
					continue;
				}
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
                // Arg is replaced by the current pack size rather than added to, and completion
                // still waits while RemoveExperienceWeapon is set.
                saveData.Arg = PlayerStoreData.Instance.gunPack.Count;
                // 体验的角色用无用数据占了5个武器栏位, 需要减去. (因为一天可能进了好几次CPP, 所以直接做这个判断)
                if (GlobalPlayerInfo.instance.currentMapID == CsConst.ProperMapId)
                    saveData.Arg--;
                if (saveData.Arg >= data.Value2 && !GlobalPlayerInfo.instance.RemoveExperienceWeapon)
                {
                    OnDailyTask(data, saveData);
                }
            }
        }
    }

    public void OnUnlockChar(int charId)
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.MERCHANDIZE && data.Type == (int)Merchan.UNLOCK_CHAR && data.Value1 == charId)
            {
                // Only definitions whose Value1 equals charId move.
                OnAddCount(data);
            }
        }
    }

    public void OnCharLvlup(int level)
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            // Each call with level at or above Value1 adds one toward Value2.
            if (data.MainType == (int)AchieveType.LEVELUP && data.Type == (int)LevelUp.CHAR && level >= data.Value1)
            {
                OnAddCount(data);
            }
        }
    }

    public void OnWeaponLvlup()
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.LEVELUP && data.Type == (int)LevelUp.WEAPON)
            {
                DailyTaskData saveData = MyDailyTask.GetDailyTaskData(data.Index);
				if(saveData == null){
					continue;
				}
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
                // Arg is recounted as the number of guns graded at least Value1, so two such guns
                // meet a Value2 of 2.
                List<CharacterArmData> weaponList = PlayerStoreData.Instance.gunPack;
                int lvlMaxNum = 0;
                foreach (CharacterArmData gun in weaponList)
                {
                    if (gun.grade >= data.Value1)
                    {
                        lvlMaxNum++;
                    }
                }
                saveData.Arg = lvlMaxNum;
                if (saveData.Arg >= data.Value2)
                {
                    OnDailyTask(data, saveData);
                }
            }
        }
    }

    public void OnInnateMaxlvl()
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.LEVELUP && data.Type == (int)LevelUp.INNATE)
            {
                DailyTaskData saveData = MyDailyTask.GetDailyTaskData(data.Index);
				if(saveData == null){
					continue;
				}
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
                // Arg is the number of innate entries at max level.
                List<CharacterInnateData> innateList = PlayerStoreData.Instance.innateList;
                int count = 0;
                foreach (var innateData in innateList)
                {
                    if (innateData.IsMaxLevel())
                        count++;
                }
                saveData.Arg = count;
                if (saveData.Arg >= data.Value2)
                {
                    OnDailyTask(data, saveData);
                }
            }
        }
    }

    public void OnSkillMaxlvl()
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.LEVELUP && data.Type == (int)LevelUp.SKILL)
            {
                DailyTaskData saveData = MyDailyTask.GetDailyTaskData(data.Index);
				if(saveData == null){
					continue;
				}
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
                // Counts max-level skills over every character's obtainedSkillList.
                CharacterStoreData[] charsData = PlayerStoreData.Instance.charData;
                int count = 0;
                foreach (CharacterStoreData charData in charsData)
                {
                    foreach (var skillData in charData.obtainedSkillList)
                    {
                        if (skillData.IsMaxLvl())
                            count++;
                    }
                }
                saveData.Arg = count;
                if (saveData.Arg >= data.Value2)
                {
                    OnDailyTask(data, saveData);
                }
            }
        }
    }
    #endregion

    #region 任务成就
    public void OnFinishTask()
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.TASK)
            {
                //完成任务数已经达到
                if (data.Type == (int)TaskAchieve.FINISH)
                {
                    OnAddCount(data);
                }
            }
        }
    }
    #endregion

    #region 系统成就
    public void OnAddBattleTime(float fTime)
    {
        foreach (DailyTask data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.SYSTEM && data.Type == (int)SystemAchieve.BATTLE_TIME)
            {
                DailyTaskData saveData = MyDailyTask.GetDailyTaskData(data.Index);
				if(saveData == null){
					continue;
				}
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
                // Arg sums whole units of fTime. Arg / 3600 is integer division, so with Value2 =
                // 1 the task finishes once Arg reaches 3600.
                saveData.Arg += (int)fTime;
                if (saveData.Arg / 3600 >= data.Value2)
                {
                    OnDailyTask(data, saveData);
                }
            }
        }
    }
    #endregion

    //内部函数
    private void OnAddCount(DailyTask data, int add = 1)
    {
        // Same counting step as AchieveModule's, plus a skip for definitions with no saved record.
        DailyTaskData saveData = MyDailyTask.GetDailyTaskData(data.Index);
		if(saveData == null){
			return;
		}
        if (saveData.State == TaskState.Finished)
        {
            return;
        }
        saveData.Arg += add;
        if (saveData.Arg >= data.Value2)
        {
            OnDailyTask(data, saveData);
        }
    }

    //完成日常任务
    private void OnDailyTask(DailyTask data, DailyTaskData saveData)
    {
        // This guard means completion happens once, so the FINISH_DAILY_COUNT game point is
        // reported once per task.
        if (saveData.State == TaskState.Finished)
        {
            return;
        }
        CommonFunction.gamePointHandle(VelteLix.GamePointState.FINISH_DAILY_COUNT);
        saveData.State = TaskState.Finished;
        // FinishTime uses the local clock, not the internet time used for the refresh stamp.
        saveData.FinishTime = DateTime.Now.ToString();
        // receiveGift and isNewTask flag the finished task for other code; no on-screen
        // notification is raised here.
        saveData.receiveGift = 1;
		PlayerStoreData.Instance.isNewTask = true;
    }
}
