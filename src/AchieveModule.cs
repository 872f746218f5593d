/*
 * Tracks permanent achievements. Each public handler scans the whole static achievement table and
 * picks entries whose MainType and Type match the event. It then updates that entry's saved
 * record, which it gets from PlayerStoreData.Instance.achieveData through
 * GetAchieveData(data.Index). Counting entries go through OnAddCount, which adds to the stored
 * Arg, while inventory-based entries recompute Arg from the player's current weapons, innates or
 * skills. Both paths end in OnAchieve once Arg reaches the entry's Value2, and every path first
 * skips a record already marked Finished, so handlers may be called freely after completion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

public class AchieveModule
{
	/// <summary>
	/// Created on the first read of Instance and then kept; nothing here clears or replaces it.
	/// </summary>
	static AchieveModule m_AchieveModule;

    public static AchieveModule Instance
    {
        get
        {
            if (null == m_AchieveModule)
            {
                m_AchieveModule = new AchieveModule();
            }
            return m_AchieveModule;
        }
    }

	#region properties
    /// <summary>
    /// Read-only definitions: Index keys the saved record, Value1 is an event-specific filter and
    /// Value2 is the target that Arg must reach.
    /// </summary>
    private List<Achievement> StaticAchieveData
    {
        get
        {
            return StaticGameData.AchievementList;
        }
    }

    /// <summary>
    /// Saved progress; each handler fetches one record per matching definition through
    /// GetAchieveData(data.Index).
    /// </summary>
    private AchieveStoreData MyAchieve
    {
        get
        {
            return PlayerStoreData.Instance.achieveData;
        }
    }
	#endregion

	#region 成就


	#region 战斗成就
    /// <summary>
    /// One kill can advance two kinds of entry: every KILL_MON entry gets +1 whatever the damage
    /// type, and KILL_BOX entries also get +1, but only when dmgType is DamageType.SceneObj.
    /// </summary>
    public void OnKillMonster(DamageType dmgType)
    {
        foreach (Achievement data in StaticAchieveData)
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

    public void OnDestoryObj()
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.BATTLE && data.Type == (int)BattleAchieve.DESTORY_BOX)
            {
                OnAddCount(data);
            }
        }
    }

    /// <summary>
    /// Counts one per call against entries whose sub type is BattleAchieve.BATTLE.
    /// </summary>
    public void OnUseItem()
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.BATTLE && data.Type == (int)BattleAchieve.BATTLE)
            {
                OnAddCount(data);
            }
        }
    }

    public void OnUseSkill()
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.BATTLE && data.Type == (int)BattleAchieve.USE_SKILL)
            {
                OnAddCount(data);
            }
        }
    }

    /// <summary>
    /// Main type 2 is matched by raw number. Sub type 1 counts clears of the map whose id equals
    /// Value1, sub type 2 counts clears finished at or below Value1 percent health, and sub type 3
    /// counts clears whose time is at least Value1.
    /// </summary>
    public void OnCompleteScene(int mapId, float HpPercent, float time)
    {
        foreach (Achievement data in StaticAchieveData)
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
                    // Value1 is a whole percent: with Value1 = 30 the limit is 0.30, so 0.25
                    // counts and 0.31 does not, and exactly 0.0 is excluded.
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
    /// The gold amount itself is the increment: Arg 900 plus 150 gold gives 1050, which finishes an
    /// entry whose Value2 is 1000.
    /// </summary>
    public void OnGetGold(int gold)
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.MERCHANDIZE && data.Type == (int)Merchan.GET_GOLD)
            {
                OnAddCount(data, gold);
            }
        }
    }


    /// <summary>
    /// Unlike the counting handlers, this one overwrites Arg with the current pack size on each
    /// call, so recorded progress follows the pack and can go down as well as up.
    /// </summary>
    public void OnGetWeapon(int weaponid = 0)
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.MERCHANDIZE && data.Type == (int)Merchan.GET_WEAPON)
            {
                AchieveData saveData = MyAchieve.GetAchieveData(data.Index);
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
                saveData.Arg = PlayerStoreData.Instance.gunPack.Count;
                // 体验的角色用无用数据占了5个武器栏位, 需要减去. (因为一天可能进了好几次CPP, 所以直接做这个判断)
                if (GlobalPlayerInfo.instance.currentMapID == CsConst.ProperMapId)
                    saveData.Arg --;
                // Even with enough weapons, completion waits while
                // GlobalPlayerInfo.instance.RemoveExperienceWeapon is set; a later call checks it
                // again.
                if (saveData.Arg >= data.Value2 && !GlobalPlayerInfo.instance.RemoveExperienceWeapon)
                {
                    OnAchieve(data, saveData);
                }
            }
        }
    }

    /// <summary>
    /// Only entries whose Value1 equals the unlocked character id are advanced.
    /// </summary>
    public void OnUnlockChar(int charId)
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.MERCHANDIZE && data.Type == (int)Merchan.UNLOCK_CHAR && data.Value1 == charId)
            {
                OnAddCount(data);
            }
        }
    }

    /// <summary>
    /// Each call with level at or above Value1 adds one, so with Value1 = 10 and Value2 = 1 the
    /// first level-up that reaches 10 finishes the entry.
    /// </summary>
    public void OnCharLvlup(int level)
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.LEVELUP && data.Type == (int)LevelUp.CHAR && level >= data.Value1)
            {
                OnAddCount(data);
            }
        }
    }

    /// <summary>
    /// Arg becomes the number of guns whose grade is at least Value1: grades 6, 5 and 2 against
    /// Value1 = 5 give 2, which falls short of a Value2 of 3.
    /// </summary>
    public void OnWeaponLvlup()
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.LEVELUP && data.Type == (int)LevelUp.WEAPON)
            {
                AchieveData saveData = MyAchieve.GetAchieveData(data.Index);
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
                List<CharacterArmData> weaponList = PlayerStoreData.Instance.gunPack;
                int lvlMaxNum = 0;
                foreach (CharacterArmData gun in weaponList)
                {
                    if (gun.grade >= data.Value1)
                    {
                        lvlMaxNum ++;
                    }
                }
                saveData.Arg = lvlMaxNum;
                if (saveData.Arg >= data.Value2)
                {
                    OnAchieve(data, saveData);
                }
            }
        }
    }

    /// <summary>
    /// Arg is recounted from scratch as the number of innate entries that report IsMaxLevel.
    /// </summary>
    public void OnInnateMaxlvl()
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.LEVELUP && data.Type == (int)LevelUp.INNATE)
            {
                AchieveData saveData = MyAchieve.GetAchieveData(data.Index);
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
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
                    OnAchieve(data, saveData);
                }
            }
        }
    }

    /// <summary>
    /// Counts IsMaxLvl skills across every character's obtainedSkillList, one for each entry in
    /// each character's list.
    /// </summary>
    public void OnSkillMaxlvl()
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.LEVELUP && data.Type == (int)LevelUp.SKILL)
            {
                AchieveData saveData = MyAchieve.GetAchieveData(data.Index);
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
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
                    OnAchieve(data, saveData);
                }
            }
        }
    }
	#endregion

	#region 任务成就
    public void OnFinishTask()
    {
        foreach (Achievement data in StaticAchieveData)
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
    /// <summary>
    /// Arg sums whole units of fTime and drops the fraction on each call, so 59.9 adds 59. Value2
    /// is compared with Arg / 3600 in integer division: 7199 gives 1 and 7200 gives 2.
    /// </summary>
    public void OnAddBattleTime(float fTime)
    {
        foreach (Achievement data in StaticAchieveData)
        {
            if (data.MainType == (int)AchieveType.SYSTEM && data.Type == (int)SystemAchieve.BATTLE_TIME)
            {
                AchieveData saveData = MyAchieve.GetAchieveData(data.Index);
                if (saveData.State == TaskState.Finished)
                {
                    continue;
                }
                saveData.Arg += (int)fTime;
                if (saveData.Arg / 3600 >= data.Value2)
                {
                    OnAchieve(data, saveData);
                }
            }
        }
    }
	#endregion

	//内部函数
	private void OnAddCount(Achievement data, int add = 1)
	{
		// Shared step for counting entries: a finished record is left alone; otherwise add is
		// summed into Arg and the total is checked against Value2.
		AchieveData saveData = MyAchieve.GetAchieveData(data.Index);
		if (saveData.State == TaskState.Finished)
		{
			return;
		}
		saveData.Arg += add;
		if (saveData.Arg >= data.Value2)
		{
			OnAchieve(data, saveData);
		}
	}

    /// <summary>
    /// Completes one record only once. The Finished check makes repeated calls do nothing, so
    /// receiveGift, the new-achievement counter and the notification happen once per achievement.
    /// </summary>
    private void OnAchieve(Achievement data, AchieveData saveData)
    {
		if (saveData.State == TaskState.Finished)
		{
			return;
		}
        //玩家达成了成就
		saveData.State = TaskState.Finished;
        // FinishTime is the local clock, written in the current culture's default date format.
        saveData.FinishTime = DateTime.Now.ToString();
        Debug.Log("成就达成：ID-" + data.Index + ";" + data.Des);
		// receiveGift and isNewAchieveNum are left for other code to read, which marks the
		// finished achievement to it.
		saveData.receiveGift = 1;
		PlayerStoreData.Instance.isNewAchieveNum++;

        //成就达成, 左上角任务完成框提示信息
        NotifyData nd = new NotifyData();
        // The notification carries the description, current and target counts, gold reward and
        // icon to NotifyModule.instance.TaskFinishNotify.
        nd.Type = NotifyType.Achievement;
        nd.TaskName = data.Des;
        nd.CurCount = saveData.Arg;
        nd.ObjectCount = data.Value2;
        nd.Gold = data.GainMoney;
        nd.TaskIcon = data.Image;
        NotifyModule.instance.TaskFinishNotify(nd);
    }
	#endregion
}
