/*
 * Tracks per-map missions for the player and scores them during a run. Init binds to the saved
 * task store and, when the saved refresh stamp is missing, unreadable or from another day, gives
 * random missions to maps that have none. A run follows a fixed order: OnEnterScene sets the
 * current map and resets the run counters. OnKillMonster, OnGetItem, OnDestroyObj and OnHurted
 * then feed progress while the run is in play. OnCompleteScene checks the end-of-run conditions,
 * and OnExitScene closes the run. Finishing a mission grants its gold and experience once and
 * sends a notification; the query methods count missions per map and turn those counts into a star
 * rating.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using NetTime;
using CodeStage.AntiCheat.ObscuredTypes;

public class TaskModule { 

    /// <summary>
    /// Kills counted by OnKillMonster since the last Clear, whether or not any mission matched the
    /// monster.
    /// </summary>
    public int SceneKills
    {
        get { return m_iCurSceneKills; }
    }

    /// <summary>
    /// Sum of the iPoints arguments passed to OnKillMonster in the current run. It is held as
    /// ObscuredInt like its backing field.
    /// </summary>
    public ObscuredInt ScenePoints
    {
        get { return m_iCurScenePoints; }
    }

    /// <summary>
    /// Only the obsolete OnCollectGold adds to this, and Clear resets it.
    /// </summary>
    public int SceneGolds
    {
        get { return m_iCurSceneGolds; }
    }

    /// <summary>
    /// Running total of damageAmount from OnHurted. OnHurted does not check for an active scene, so
    /// damage reported between runs is also added until the next Clear.
    /// </summary>
    public float SceneHurtDmg
    {
        get { return m_fCurSceneTotalHurtDmg; }
    }
    /// <summary>
    /// Init runs the daily check only while this is false. It starts false.
    /// </summary>
    private bool m_DailyChecked = false;

    /// <summary>
    /// Saved task store taken from PlayerStoreData in Init. Every mission method reads taskData
    /// through this field, so Init must run before any of them.
    /// </summary>
    private TaskStoreData m_TaskData;
    #region 当前操作场景统计数据
    /// <summary>
    /// Map id of the run in progress; 0 means no run. The event hooks refuse to record progress
    /// while it is 0.
    /// </summary>
    private int m_iCurScene = 0;
    private int m_iCurSceneKills=0;
    private ObscuredInt m_iCurScenePoints = 0;
    private int m_iCurSceneGolds = 0;
    private float m_fCurSceneTotalHurtDmg = 0;

    /// <summary>
    /// Ids of monsters that hurt the player this run, as passed in iArg to OnHurted. Being a set,
    /// repeated hits from one monster count once.
    /// </summary>
    private HashSet<int> m_HurtedMonsterId = new HashSet<int>();
    /// <summary>
    /// Set by any scene-object damage and read by the HurtBySceneObj and NoHurt conditions.
    /// </summary>
    private bool m_bHurtedByObj = false;
    #endregion

    //  单例实例
    private static TaskModule m_TaskModule;
    /// <summary>
    /// Created on first access and then reused for the rest of the process.
    /// </summary>
    public static TaskModule Instance
    {
        get
        {
            if (m_TaskModule == null)
            {
                m_TaskModule = new TaskModule();
            }
            return m_TaskModule;
        }
    }

    /// <summary>
    /// Always true, so the gate in Init depends only on m_DailyChecked.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Resets only per-run state. The saved missions and their Arg progress are untouched;
    /// ClearCount handles those.
    /// </summary>
    public void Clear()
    {
        m_iCurScene = 0;
        m_iCurSceneKills = 0;
        m_iCurScenePoints = 0;
        m_iCurSceneGolds = 0;
        m_fCurSceneTotalHurtDmg = 0;
        
        m_HurtedMonsterId.Clear();
        m_bHurtedByObj = false;
    }

    public bool OpenTaskModule()
    {
        return false;
    }

    /// <summary>
    /// Initialization function
    /// </summary>   
    public bool Init()
    {
        // From here on, every method reads and changes missions through the taskData and flushTime
        // of this store.
        m_TaskData = PlayerStoreData.Instance.taskData;

        if (!m_DailyChecked && IsActive)
        {
            string time = m_TaskData.flushTime;
            // Three hours are taken off the network time, so the day changes three hours after
            // midnight on that clock. For example, 02:30 still counts as the previous day.
            DateTime date = NTPTimeClient.GetInternetTime().AddHours(-3);

            // A null or empty stamp means no check has run yet, so missions are handed out and the
            // first stamp is written.
            if (time ==  null||time ==string.Empty)
            {
                Debug.Log("Check Task");
                CheckTask();
                // The stamp is stored with DateTime.ToString and read back with DateTime.TryParse,
                // both culture dependent; the two must run under the same culture or the stamp
                // can fail to read or misread.
                m_TaskData.flushTime = date.ToString();
            }
            else
            {
                DateTime refreshDate;
                // Only the day of year is compared, not the year, so two dates exactly one year
                // apart on the same day count as the same day and no reroll happens.
                // A stamp that cannot be read is treated as a new day.
                if (!DateTime.TryParse(time, out refreshDate) || date.DayOfYear != refreshDate.DayOfYear)
                {
                    Debug.Log("Check Task");
                    // A new day does not remove old missions, finished or not. CheckTask only
                    // fills maps that currently have no entry in taskData.
                    CheckTask();
                    m_TaskData.flushTime = date.ToString();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 是否已领取该地图的任务
    /// </summary>
    private bool HasTask(int mapId)
    {
        // A map counts as having a task if any entry carries its id, in any state.
        for (int i = 0; i < m_TaskData.taskData.Count; i++)
        {
            if(m_TaskData.taskData[i].MapId == mapId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查每个地图是否已领取到任务，若未领取到则分配新任务
    /// </summary>
    private void CheckTask()
    {
         // Each map in the player's map list that has no mission gets a fresh random set from
         // RandomTaskByMapId.
         List<MapStoreData> mapData = PlayerStoreData.Instance.mapData;
         foreach (MapStoreData map in mapData)
         {
             if (!HasTask(map.mapID))
             {
                 RandomTaskByMapId(map.mapID);
             }
         }
    }

    private void RefreshTask(int iCount = 10)
    {
        // Unlike CheckTask, this drops every saved mission and its progress before rolling new
        // ones.
        m_TaskData.taskData.Clear();

        List<MapStoreData> maps = PlayerStoreData.Instance.mapData;
        if (maps.Count < iCount)
        {
            iCount = maps.Count;
        }
        int index = 0;

        for (int i = 0; i < iCount; ++i)
        {
            // Takes maps from the end of the list backwards. With 15 maps and iCount 10, indices
            // 14 down to 5 get missions and the first five maps get none.
            index = maps.Count - 1 - i;
            RandomTaskByMapId(maps[index].mapID);
        }

        // The endless map is rolled in addition to the iCount maps, so the total can reach iCount
        // + 1.
        if (PlayerStoreData.Instance.endlessModeUnlocked)
            RandomTaskByMapId(CsConst.ENDLESS_MAPID);

        Debug.Log("Random Task Success!");
    }

    /// <summary>
    /// 根据地图随机刷新任务
    /// </summary>
    public void RandomTaskByMapId(int iMapId)
    {
        // Without a map-task entry, nothing is added for this map and an error is logged.
        MapTaskData mapTask = StaticGameData.GetMapTask(iMapId);
        TaskData task = null;
        if (mapTask != null)
        {
            // RollNum is capped at the length of the mission list, so no more draws are attempted
            // than there are entries. For example, RollNum 5 with 3 listed missions rolls 3.
            int iRoll = mapTask.RollNum;
            if(mapTask.m_MissionList.Count < iRoll)
            {
                iRoll = mapTask.m_MissionList.Count;
            }

            //Random a set of tasks in mapTask.MissionList
            HashSet<int> taskIds = new HashSet<int>();
            

            int taskId = 0;
            for(int i = 0; i < iRoll; i++)
            {
                //Random taskid
                do
                {
                    // The integer Random.Range excludes its upper bound, so the index stays within
                    // the list. The draw repeats until it gives an id not yet picked in this call.
                    taskId = mapTask.m_MissionList[UnityEngine.Random.Range(0, mapTask.m_MissionList.Count)];
                } while(taskIds.Contains(taskId));
                
                //Determine whether the taskid exist
                if (StaticGameData.GetMission(taskId) == null)
                {
                    // Returning here leaves any missions already added in this call in the store,
                    // so the map can end up with fewer than iRoll missions.
                    Debug.LogError("MapTask has a TaskId that not in MissionList");
                    return;
                }
                
                //Add a new task to task storedata
                taskIds.Add(taskId);
                task = new TaskData();
                task.MapId = iMapId;
                task.State = TaskState.Active;
                task.TaskId = taskId;
                m_TaskData.taskData.Add(task);
            }
        }
        else
        {
            Debug.LogError("Map:" + iMapId + " don't have corresponding TaskMapData!");
        }
    }

	/// <summary>
    /// enter scene and clear the data
	/// </summary>
    public bool OnEnterScene(int iScene)
    {
        // A run left open is only logged. The call still resets the run state and starts the new
        // run.
        if (m_iCurScene != 0)
        {
            Debug.LogError("You mush call OnCompleteScene when you finishe a scene!");
        }

        Clear();
        m_iCurScene = iScene;

        return true;
    }

    public bool OnCompleteScene(float fTime, int iChar, float fHp)
    {
        if (m_iCurScene == 0)
        {
            // Calling without OnEnterScene resets the run state and records nothing.
            Debug.LogError("You mush call OnEnterScene when you enter a scene!");
            Clear();
            return false;
        }        

        // Only active missions whose MapId equals the current scene are evaluated below.
        int iScene = m_iCurScene;

        List<TaskData> taskArray = m_TaskData.taskData;
        for (int i = 0; i < taskArray.Count; ++i)
        {
            if (taskArray[i].State == TaskState.Active && taskArray[i].MapId == iScene)
            {
                MissionData mission = StaticGameData.GetMission(taskArray[i].TaskId);
                if (mission == null)
                {
                    Debug.LogError("Mission: "+taskArray[i].TaskId+ " doesn't not exist!");
                    continue;
                }

                // Only missions of the Complete main type are judged here. Kill, item and destroy
                // missions advance through the event hooks during the run.
                if (mission.ObjMainType == (int)MissionMainType.Complete)
                {
                    switch ((CompleteType)mission.ObjType)
                    {
                        case CompleteType.Time:
                            // fTime must be at or under the target. With a target of 120, a run
                            // time of 120 passes and 120.5 fails.
                            if (fTime <= mission.ObjTarget[0])
                            {
                                //Finish the task
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]);
                            }
                            break;

                        case CompleteType.Char:
                            if (iChar == mission.ObjTarget[0])
                            {
                                //Finish the task
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]);
                            }
                            break;

                        case CompleteType.HpPercent:
                            // fHp is compared as a fraction while the target is stored as a
                            // percent. A target of 80 becomes 0.8, so fHp 0.75 fails and 0.8
                            // passes.
                            if (fHp >= mission.ObjTarget[0] / 100.0f)
                            {
                                //Finish the task
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]);
                            }
                            break;
                        case CompleteType.HurtByMonster:
                            // A target of 0 stands for any monster, so it passes only if no
                            // monster hurt the player. Any other target passes as long as that one
                            // monster id never appears in the hurt set.
                            if (mission.ObjTarget[0] == 0)
                            {
                                if (m_HurtedMonsterId.Count == 0)
                                {
                                    taskArray[i].Arg = 1;
                                    OnTaskFinish(taskArray[i]);
                                }
                            }
                            else
                            {
                                if (!m_HurtedMonsterId.Contains(mission.ObjTarget[0]))
                                {
                                    taskArray[i].Arg = 1;
                                    OnTaskFinish(taskArray[i]);
                                } 
                            }
                            break;
                        case CompleteType.HurtBySceneObj:
                            if (!m_bHurtedByObj)
                            {
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]); 
                            }
                            break;
                        case CompleteType.NoHurt:
                            // Needs both no scene-object damage and an empty monster set.
                            if (!m_bHurtedByObj && m_HurtedMonsterId.Count == 0)
                            {
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]); 
                            }
                            break;
                        case CompleteType.Weapon:
                            // Any entry in ObjTarget may match the selected character's current
                            // gun, not just the first.
                            if(mission.ObjTarget.Contains(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID))
                            {
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]); 
                            }
                            break;
                        case CompleteType.KillLess:
                            // KillLess is strict: with a target of 10, at most 9 kills pass.
                            // KillMore below is inclusive, so 10 kills meet a target of 10.
                            if (m_iCurSceneKills < mission.ObjTarget[0])
                            {
                                //Finish the task
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]); 
                            }
                            break;
                        case CompleteType.KillMore:
                           if (m_iCurSceneKills >= mission.ObjTarget[0])
                            {
                                //Finish the task
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]);
                            }
                            break;
                        case CompleteType.Point:
                            // The ObscuredInt points are compared with the int target.
                            if(m_iCurScenePoints >= mission.ObjTarget[0])
                            {
                                //Finish the task
                                taskArray[i].Arg = 1;
                                OnTaskFinish(taskArray[i]); 
                            }

                            break;
                    }
                }
            }
        }

        // Progress is reset for the active missions of this map that have ClearFlag 1, so those
        // must be done within one run. Missions finished above are no longer Active and keep their
        // Arg.
        ClearCount(m_iCurScene);
        // The return value is false on every path. m_iCurScene is left set here, so Clear, through
        // OnExitScene, is what closes the run.
        return false;
    }

    /// <summary>
    /// when the operator escaped a scene directly from pause panel, the system should still record the data if possible.
    /// </summary>
    public bool OnExitScene(float fTime)
    {
        if (m_iCurScene == 0)
        {
            // With no run open there is nothing to reset, and false is returned.
            return false;
        }

        // Same progress reset as on completion, then the run counters and the current scene are
        // cleared.
        ClearCount(m_iCurScene);
                
        Clear();

        return true;
    }
	
    private bool ClearCount(int iScene = 0)
    {
        // A scene of 0 applies the reset to the active missions of every map. Missions whose
        // ClearFlag is not 1 keep their Arg, so their counts build up across runs.
        List<TaskData> taskArray = m_TaskData.taskData;
        for (int i = 0; i < taskArray.Count; ++i)
        {
            if (taskArray[i].State == TaskState.Active)
            {
                if (iScene == 0 || taskArray[i].MapId == iScene)
                {
                    MissionData mission = StaticGameData.GetMission(taskArray[i].TaskId);
                    if (mission == null)
                    {
                        Debug.LogError("Mission: " + taskArray[i].TaskId + " doesn't not exist!");
                        continue;
                    }
                    if (mission.ClearFlag == 1)
                    {
                        taskArray[i].Arg = 0;
                    }
                }
                
            }
        }
        return true;
    }
    
    //Adds tasks that can be recorded when the character is hurt, call the OnCompleteScene to record  
    public bool OnHurted(DamageSource eDmgSrc, int iArg = 0,float damageAmount = 0)
    {
        // Records the hit without checking for an open run. For monster damage, iArg is the
        // monster id; the default of 0 still adds an entry and so still blocks the NoHurt and
        // any-monster conditions.
        if (eDmgSrc == DamageSource.Monster)
        {
            m_HurtedMonsterId.Add(iArg);
        }
        else if (eDmgSrc == DamageSource.SceneObj)
        {
            m_bHurtedByObj = true;
        }

        m_fCurSceneTotalHurtDmg += damageAmount;
        return true;
    }

    //get item from box 
    public bool OnGetItem(int iItemId)
    {
        // Each matching pickup adds one to Arg. With ObjValue2 3, the first two pickups send
        // progress notifications and the third finishes the mission.
        if (m_iCurScene == 0)
        {
            Debug.LogError("You mush call OnEnterScene when you enter a scene!");
            return false;
        }

        List<TaskData> taskArray = m_TaskData.taskData;
        for (int i = 0; i < taskArray.Count; ++i)
        {
            if (taskArray[i].State == TaskState.Active && taskArray[i].MapId == m_iCurScene)
            {
                MissionData mission = StaticGameData.GetMission(taskArray[i].TaskId);
                if (mission == null)
                {
                    Debug.LogError("Mission: " + taskArray[i].TaskId + " doesn't not exist!");
                    continue;
                }

                // Only GetItem missions whose first target equals the item id advance. No wildcard
                // id applies here.
                if (mission.ObjMainType == (int)MissionMainType.GetItem)
                {
                    if (mission.ObjTarget[0] == iItemId)
                    {
                        taskArray[i].Arg++;
                        if (taskArray[i].Arg >= mission.ObjValue2)
                        {
                            OnTaskFinish(taskArray[i]);
                        }
                        else
                        {
                            OnTaskNotify(mission, taskArray[i]);
                        }
                    }
                }
            }
        }
        // The result is false whether or not any mission advanced.
        return false;
    }
    
    public bool OnDestroyObj(int iObjId)
    {
        if (m_iCurScene == 0)
        {
            Debug.LogError("You mush call OnEnterScene when you enter a scene!");
            return false;
        }

        List<TaskData> taskArray = m_TaskData.taskData;
        for (int i = 0; i < taskArray.Count; ++i)
        {
            if (taskArray[i].State == TaskState.Active && taskArray[i].MapId == m_iCurScene)
            {
                MissionData mission = StaticGameData.GetMission(taskArray[i].TaskId);
                if (mission == null)
                {
                    Debug.LogError("Mission: " + taskArray[i].TaskId + " doesn't not exist!");
                    continue;
                }

                if (mission.ObjMainType == (int)MissionMainType.DestroySceneObj)
                {
                    // A target of 0 lets any destroyed object count.
                    if (mission.ObjTarget[0] == iObjId || mission.ObjTarget[0] == 0)
                    {
                        taskArray[i].Arg ++;
                        if (taskArray[i].Arg >= mission.ObjValue2)
                        {
                            OnTaskFinish(taskArray[i]);
                        }
                        else
                        {
                            OnTaskNotify(mission, taskArray[i]);
                        }

                    }
                }
            }
        }
        // The result is false whether or not any mission advanced.
        return false;

    }

    /// <param name="iPoints">分数</param>
    public bool OnKillMonster(int iMonsterId, DamageType eDmgType, int iPoints = 0)
    {
        if (m_iCurScene == 0)
        {
            Debug.LogError("You mush call OnEnterScene when you enter a scene!");
            return false;
        }

        // Kills and points are counted before the mission loop, so they grow even when no mission
        // matches.
        m_iCurSceneKills++;
        m_iCurScenePoints +=iPoints;

        bool bNotify = false;
        List<TaskData> taskArray = m_TaskData.taskData;
        for (int i = 0; i < taskArray.Count; ++i)
        {
            // The flag is reset per mission so one mission's progress does not trigger a
            // notification for the next.
            bNotify = false;
            if (taskArray[i].State == TaskState.Active && taskArray[i].MapId == m_iCurScene)
            {
                MissionData mission = StaticGameData.GetMission(taskArray[i].TaskId);
                if (mission == null)
                {
                    Debug.LogError("Mission: " + taskArray[i].TaskId + " doesn't not exist!");
                    continue;
                }

                if (mission.ObjMainType == (int)MissionMainType.KillMonster)
                {
                    // A target of 0 counts every monster; otherwise the monster id must match.
                    if (mission.ObjTarget[0] == iMonsterId || mission.ObjTarget[0] == 0)
                    {
                        switch ((KillType)mission.ObjType)
                        {
                            case KillType.JustKill:
                                // JustKill advances without setting bNotify, so these missions
                                // show no progress notification, only the finish one.
                                taskArray[i].Arg++;
                                break;
                            case KillType.Skill:
                                if (eDmgType == DamageType.Skill)
                                {
                                    taskArray[i].Arg += 1;
                                    bNotify = true;
                                }
                                break;
                            case KillType.SceneObj:
                                if (eDmgType == DamageType.SceneObj)
                                {
                                    taskArray[i].Arg += 1;
                                    bNotify = true;
                                }
                                break;
                            case KillType.Item:
                                if (eDmgType == DamageType.Item)
                                {
                                    taskArray[i].Arg += 1;
                                    bNotify = true;
                                }
                                break;
                            // Unknown kill types leave Arg as it is, but the finish check below
                            // still runs.
                            default:
                                break;
                        }
                        // Runs for every matching mission, even if nothing was added this call.
                        if (taskArray[i].Arg >= mission.ObjValue2)
                        {
                            OnTaskFinish(taskArray[i]);
                        }
                        else if (bNotify == true)
                        {
                            OnTaskNotify(mission, taskArray[i]);
                        }
                    }
                }
            }
        }

        return true;
    }

    //  强烈建议使用PlayerStatistics.OnCollectGold代替
    [Obsolete("Method out of time, Use PlayerStatistics.OnCollectGold Instead")]
    public bool OnCollectGold(int goldNum)
    {

        // Adds without checking for an open run; the total is reset by Clear.
        m_iCurSceneGolds += goldNum;

        return true;
    }

    /// <summary>
    /// Builds a progress payload from the mission text, icon and gold reward, with the current and
    /// target counts, and hands it to the notification module.
    /// </summary>
    private void OnTaskNotify(MissionData mission, TaskData task)
    {
        Debug.Log("OnTaskNotify:" + task.TaskId);
        VelteLix.NotifyData ndata = new VelteLix.NotifyData();
        ndata.Type = VelteLix.NotifyType.Task;
        ndata.TaskName = mission.Des;
        ndata.CurCount = task.Arg;
        ndata.ObjectCount = mission.ObjValue2;
        ndata.Gold = mission.GainGold;
        ndata.TaskIcon = mission.Image;

        VelteLix.NotifyModule.instance.TaskProcessNotify(ndata);
    }
	
     void  OnTaskFinish(TaskData task)
    {
        // The state check makes the reward one-shot, so further calls for a finished mission do
        // nothing.
        if (task.State != TaskState.Finished)
        {
            task.State = TaskState.Finished;

            MissionData mission = StaticGameData.GetMission(task.TaskId);
            if (mission != null)
            {
                // Gold and experience are granted only when the mission definition is found.
                PlayerStoreData.Instance.Gold += mission.GainGold;
                PlayerStoreData.Instance.AddExp(mission.GainExp);
            }

            VelteLix.NotifyData ndata = new VelteLix.NotifyData();
            ndata.Type = VelteLix.NotifyType.Task;
            ndata.TaskName = mission.Des;
            ndata.CurCount = task.Arg;
            ndata.ObjectCount = mission.ObjValue2;
            ndata.Gold = mission.GainGold;
            ndata.TaskIcon = mission.Image;

            VelteLix.NotifyModule.instance.TaskFinishNotify(ndata);

            // Runs once per finished mission, after the notification.
            Counter.OnFinishTask();
        }
    }

    public bool CheckFinished(int iSceneId, int iTaskId)
    {
       // If several entries share this map and mission id, only the first decides the result. No
       // entry gives false.
       IEnumerable<TaskData> query = from m in m_TaskData.taskData where m.MapId == iSceneId && m.TaskId == iTaskId select m;
       if (query.Count() > 0)
       {
           return query.First().State == TaskState.Finished;
       }
       return false;
    }
    
	/// <summary>
    /// scene tasks is what we'll show in the mission panel. 
    ///     after enter the scene, the function will initial data for task panel
	/// </summary>
    public bool GetDataByScene(int iScene,out MapTaskData maptask, out List<TaskData> task, out List<MissionData> mission)
    {
     
        // The out lists are always new, even when the method returns false.
        Debug.Log("task iScene=" + iScene);
        maptask = StaticGameData.GetMapTask(iScene);
        task = new List<TaskData>();
        mission = new List<MissionData>();

        if (maptask == null)
        {
            Debug.LogError("Scene: " + iScene + " doesn't have MapTaskData!");
            return false;
        }

        Debug.Log("MissionList.Count:" + maptask.m_MissionList.Count() + " taskData.Count:" + m_TaskData.taskData.Count);
		//if not confirm finished then regenarate data
         MapData mapData = StaticGameData.GetMapData(iScene);

       
     
        // Here && binds tighter than ||, so this reads as "not isFinish, or an endless map". When
        // it holds, every saved mission for every map is dropped and replaced by the full mission
        // list of this scene with Arg 0.
        if (!PlayerStoreData.Instance.isFinish ||mapData!=null && mapData.MapType==GamePlayMode.Endless)
        {
            Debug.Log("GetDataByScene.isFinish is false");
            m_TaskData.taskData.Clear();
            for (int i = 0; i < maptask.m_MissionList.Count(); ++i)
            {
                TaskData unitTask = new TaskData();
                unitTask.MapId = iScene;
                unitTask.TaskId = maptask.m_MissionList[i];
                unitTask.State = TaskState.Active;
                unitTask.Arg = 0;
                m_TaskData.taskData.Add(unitTask);
            }


        }

        for (int i = 0; i < m_TaskData.taskData.Count; ++i)
        {
            Debug.Log(" m_TaskData.taskData[i].MapId:" + m_TaskData.taskData[i].MapId + " iscene:" + iScene);
            if (m_TaskData.taskData[i].MapId == iScene)
            {
                // Mission ids below 1000 stay saved but are left out of the panel lists.
                if(m_TaskData.taskData[i].TaskId<1000){
                    continue;
                }
                task.Add(m_TaskData.taskData[i]);
                mission.Add(StaticGameData.GetMission(m_TaskData.taskData[i].TaskId));
            }
        }

        // The task list is sorted by TaskId and the mission list by Index, each on its own. Their
        // positions match only when both orders agree.
        var q = from m in task
                orderby m.TaskId
                select m;
        task = q.ToList();

        var q2 = from m in mission
                 orderby m.Index
                 select m;
        mission = q2.ToList();

        // Clearing isFinish here means the next call rebuilds the missions unless something sets
        // isFinish to true in between.
        PlayerStoreData.Instance.isFinish = false;
        return true;
    }

    /// <summary>
    /// Same test as HasTask: any entry for the map, in any state.
    /// </summary>
    bool CheckHasTask(int iScene)
    {
        for (int i = 0; i < m_TaskData.taskData.Count; ++i )
        {
            if (m_TaskData.taskData[i].MapId == iScene)
            {
                return true;
            }
        }
        return false;
    }

    public int GetFinishedTaskNum(int sceneID)
    {
        int num = 0;
        for (int i = 0; i < m_TaskData.taskData.Count; ++i)
        {
            // Counts entries for the map in the Finished state.
            if (m_TaskData.taskData[i].MapId == sceneID && m_TaskData.taskData[i].State == TaskState.Finished)
            {
                num++;
            }
        }
        return num;
    }
    public int GetSceneTaskNum(int sceneID)
    {
        int num = 0;
        for (int i = 0; i < m_TaskData.taskData.Count; ++i)
        {
            // Counts every entry for the map, whatever its state.
            if (m_TaskData.taskData[i].MapId == sceneID)
            {
                num++;
            }
        }
        return num;
    }


    public bool IsAllTaskFinished(int mapId)
    {
        // A map with no missions also returns true, since no active entry is found.
        for (int i = 0; i < m_TaskData.taskData.Count; ++i)
        {
            if (m_TaskData.taskData[i].MapId == mapId)
            {
                if (m_TaskData.taskData[i].State == TaskState.Active)
                    return false;
            }
        }
        return true;
    }

    public int getStars(int mapId)
    {
        // Totals other than 1, 2 or 3 keep this default of one star, whatever is finished.
        int star = 1;
        int finish = 0;
        int total = 0;

        finish = GetFinishedTaskNum(mapId);
        total = GetSceneTaskNum(mapId);

      

        switch (total)
        {
            case 1:
                if (finish == 0)
                {
                    star = 1;
                }
                else
                {
                     star = 3;
                }
                break;
            case 2:
                if (finish == 0)
                {
                    star = 1;
                }
                else if (finish == 1)
                {
                    star = 2;
                }
                else
                {
                    star = 3;
                }
                break;
            case 3:
                // With three missions, two finished give 2 stars and three give 3. One finished
                // still gives only 1 star.
                if (finish == 0 || finish == 1)
                {
                    star = 1;
                }
                else if (finish == 2)
                {
                    star = 2;
                }
                else
                {
                    star = 3;
                }
                break;
            default:
                break;
        }

        return star;

    }

    public bool HasUnFinishedTask(int mapId)
    {
        // A map with no missions returns false.
        for (int i = 0; i < m_TaskData.taskData.Count; ++i)
        {
            if (m_TaskData.taskData[i].MapId == mapId)
            {
                if (m_TaskData.taskData[i].State == TaskState.Active)
                    return true;
            }
        }
        return false;
    }
}
