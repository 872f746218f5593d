/*
 * Loads the game's static tables from text resources on first use and serves them from static
 * fields for the rest of the run. Each property reads its resource through
 * SceneTools.LoadResources and hands the text to the row type's loader. It then either caches the
 * returned list or indexes it into a dictionary by an id field. Some tables are built from others:
 * WeaponDataList pulls per-level stats from WaveLevelInfoDatas, WeaponDataSet indexes
 * WeaponDataList, and CharSkillData reads CharLevelDataSetList. The achievement and daily-task
 * lists also fill lookup maps that GetAchievement and GetDailyTask read. The Get methods turn ids,
 * levels and names into single rows, by dictionary lookup or by a linear scan.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class StaticGameData
{
    /// <summary>
    /// Indexes shop rows by charID on first access; when two rows share a charID only the first is
    /// kept, and later calls return the same dictionary without reading the resource again.
    /// </summary>
    public static Dictionary<int, CharacterShopData> ShopWeapons
    {
        get
        {
            if (shopWeapons == null)
            {
                TextAsset asset = SceneTools.LoadResources("Shop", typeof(TextAsset)) as TextAsset;
                // If the resource is missing, the as cast gives null and reading text throws
                // before shopWeapons is assigned, so the cache stays null and the next access
                // tries the load again.
                List<CharacterShopData> list = CharacterShopData.LoadCharacterShopData(asset.text);
                shopWeapons = new Dictionary<int, CharacterShopData>();
                foreach (var data in list)
                {
                    if (!shopWeapons.ContainsKey(data.charID))
                    {
                        shopWeapons.Add(data.charID, data);
                    }
                }
            }
            return shopWeapons;
        }
    }

    /// <summary>
    /// Keyed by mapID; for a repeated mapID the first row wins.
    /// </summary>
    public static Dictionary<int, MonsterWaveData> MonsterWaves
    {
        get
        {
            if (monsterWaves == null)
            {
                TextAsset asset = SceneTools.LoadResources("MonsterWave", typeof(TextAsset)) as TextAsset;
                List<MonsterWaveData> list = MonsterWaveData.LoadMonsterWaveData(asset.text);
                monsterWaves = new Dictionary<int, MonsterWaveData>();
                foreach (var data in list)
                {
                    // The checks go through the MonsterWaves property rather than the field; this
                    // does not start a second load, because monsterWaves was assigned just above
                    // and the null test now fails.
                    if (!MonsterWaves.ContainsKey(data.mapID))
                    {
                        MonsterWaves.Add(data.mapID, data);
                    }
                }
            }
            return monsterWaves;
        }
    }

    /// <summary>
    /// Keyed by MonsterID; for a repeated MonsterID the first row wins.
    /// </summary>
    public static Dictionary<int, MonsterData> MonsterDatas
    {
        get
        {
            if (monsterDatas == null)
            {
                TextAsset asset = SceneTools.LoadResources("Monster", typeof(TextAsset)) as TextAsset;
                List<MonsterData> list = MonsterData.LoadMonsterData(asset.text);
                monsterDatas = new Dictionary<int, MonsterData>();
                foreach (var data in list)
                {
                    if (!monsterDatas.ContainsKey(data.MonsterID))
                    {
                        monsterDatas.Add(data.MonsterID, data);
                    }
                }
            }
            return monsterDatas;
        }
    }

    /// <summary>
    /// Rebuilds a fresh map on every call from the row list, which is cached after the first load.
    /// </summary>
    public static Dictionary<int, WaveLevelInfoClean> WaveLevelInfoDatas
    {
        get
        {
            Dictionary<int, WaveLevelInfoClean> waveLevelInfoCleanMap = new Dictionary<int, WaveLevelInfoClean>();
            // Only the raw rows are cached. If the loader returns null, the field stays null and
            // the next access reads the resource again.
            if (waveLevelInfoDataList == null)
            {
                TextAsset asset = SceneTools.LoadResources("WaveLevelInfo", typeof(TextAsset)) as TextAsset;
                waveLevelInfoDataList = WaveLevelInfoData.LoadWaveLevelInfoData(asset.text);
            }
            {

                int weaponId = 0;
                // A null or empty row list gives an empty map rather than an exception.
                if (waveLevelInfoDataList != null && waveLevelInfoDataList.Count > 0)
                {
                    weaponId = 0;
                    WaveLevelInfoClean waveLevelInfoClean = null;
                    // Groups consecutive rows that share an ID into one WaveLevelInfoClean, one
                    // list entry per row in file order, so index n of each list is that weapon's
                    // n-th level row. Example: IDs 3, 3, 5 give weapon 3 two entries in every list
                    // and weapon 5 one.
                    for (int i = 0; i < waveLevelInfoDataList.Count; i++)
                    {
                        if (weaponId != waveLevelInfoDataList[i].ID)
                        {
                            waveLevelInfoClean = new WaveLevelInfoClean();//new这个类型的，给信息进行分类
                            waveLevelInfoClean.weaponId = waveLevelInfoDataList[i].ID;
                            weaponId = waveLevelInfoDataList[i].ID;
                            // If an ID comes back after a different ID, the key already exists and
                            // the new object is not added, so later rows for that ID land in an
                            // object the map does not hold; each weapon's rows have to stay
                            // together in the resource.
                            if (!waveLevelInfoCleanMap.ContainsKey(weaponId))
                            {
                                waveLevelInfoCleanMap.Add(weaponId, waveLevelInfoClean);
                            }
                        }
                        waveLevelInfoClean.dmgClean.Add(waveLevelInfoDataList[i].dmg);              //武器伤害
                        waveLevelInfoClean.loaderSizeClean.Add(waveLevelInfoDataList[i].loaderSize);//弹夹容量
                        waveLevelInfoClean.atkRateClean.Add(waveLevelInfoDataList[i].atkRate);     //攻速
                        waveLevelInfoClean.upgradeGoldClean.Add(waveLevelInfoDataList[i].upgradeGold);//升级金币
                        waveLevelInfoClean.powerClean.Add(waveLevelInfoDataList[i].power);//战力
                    }

                    // Logs only when weapon 71 exists with at least three rows.
                    if (waveLevelInfoCleanMap.ContainsKey(71) && waveLevelInfoCleanMap[71].dmgClean.Count > 2)
                        Debug.Log("~~~~~~~~~~waveLevelInfoCleanMap:" + waveLevelInfoCleanMap[71].dmgClean[2]);
                }
            }
            return waveLevelInfoCleanMap;
        }
    }
    
    

    /// <summary>
    /// Keyed by sceneIDE with the first row winning; the list local is only filled on the call that
    /// loads.
    /// </summary>
    public static Dictionary<int, DamagableItemZerosDataTest> DamagableItemZerosDatasTest
    {        //可破坏物的血量数据
        get
        {
            List<DamagableItemZerosDataTest> list = null;
            if (damagableItems == null)
            {
                TextAsset asset = SceneTools.LoadResources("DamagableItemScene", typeof(TextAsset)) as TextAsset;
                list = DamagableItemZerosDataTest.LoadData(asset.text);
                damagableItems = new Dictionary<int, DamagableItemZerosDataTest>();
                foreach (var data in list)
                {
                    if (!damagableItems.ContainsKey(data.sceneIDE))
                    {
                        damagableItems.Add(data.sceneIDE, data);
                    }
                }
            }
            return damagableItems;
        }
    }

    /// <summary>
    /// Linear scan that returns the first entry whose objName equals the argument by ordinal string
    /// comparison, or null when nothing matches or the list is empty.
    /// </summary>
    public static DamagableMapData getDamagableItemZeroData(List<DamagableMapData> damagableItemZeroData, string objName) {
        DamagableMapData mdata = null;
        for (int i = 0; i < damagableItemZeroData.Count; i++) {
            if (damagableItemZeroData[i].objName == objName) {
                mdata = damagableItemZeroData[i];
                break;
            }
        }
        return mdata;
    }

    /// <summary>
    /// Kept as a list rather than a map because GetMapData indexes it by position, so row order in
    /// the Map resource decides which scene each mapId reaches.
    /// </summary>
    public static List<SceneData> SceneDatas
    {
        get
        {
            if (sceneDatas == null)
            {
                TextAsset asset = SceneTools.LoadResources("Map", typeof(TextAsset)) as TextAsset;
                sceneDatas = SceneData.LoadData(asset.text);
            }
            return sceneDatas;
        }
    }

    /// <summary>
    /// Read by position; GetLevelExp and GetLevelDiamond treat index 0 as level 1.
    /// </summary>
    public static List<LevelExpData> LevelExps
    {
        get
        {
            if (levelExps == null)
            {
                TextAsset asset = SceneTools.LoadResources("Exp", typeof(TextAsset)) as TextAsset;
                levelExps = LevelExpData.LoadLevelExpData(asset.text);
            }
            return levelExps;
        }
    }

    public static List<RankGiftData> RankGiftDatas
    {
        get
        {
            if (rankGiftList == null)
            {
                TextAsset asset = SceneTools.LoadResources("RankGift", typeof(TextAsset)) as TextAsset;
                rankGiftList = RankGiftData.LoadLevelExpData(asset.text);
            }
            return rankGiftList;
        }
    }

    public static List<DuiHuaMaData> DuiHuanMaNums
    {
        get
        {
            if (duiHuanMaNums == null)
            {
                TextAsset asset = SceneTools.LoadResources("DuiHuaMa", typeof(TextAsset)) as TextAsset;
                duiHuanMaNums = DuiHuaMaData.LoadDuiHuaMaData(asset.text);
            }
            return duiHuanMaNums;
        }
    }

    /// <summary>
    /// Cached character rows; GetCharacterLevelData scans them, and CharSkillData reads their
    /// CharID values while building its map.
    /// </summary>
    public static List<CharacterDataSet> CharLevelDataSetList
    {
        get
        {
            if (charDataSetList == null)
            {
                TextAsset asset = SceneTools.LoadResources("Char", typeof(TextAsset)) as TextAsset;
                charDataSetList = CharacterDataSet.LoadCharacterDataSet(asset.text);
            }
            return charDataSetList;
        }
    }

    public static List<ChargeDataSet> ChargeDataSetList
    {
        get
        {
            if (chargeDataSetList == null)
            {
                TextAsset asset = SceneTools.LoadResources("ChargeItem", typeof(TextAsset)) as TextAsset;
                chargeDataSetList = ChargeDataSet.LoadChargeDataSet(asset.text);
            }
            // Logs on every access, not only on load, so each charge lookup below writes this line
            // once per call.
            Debug.Log("chargeDataSetList.count:" + chargeDataSetList.Count);
            return chargeDataSetList;
        }
    }

    /// <summary>
    /// Groups skill rows by CharID. Returning null on a missing resource or a null parse leaves
    /// skillData null, so the next access tries again instead of caching the failure.
    /// </summary>
    public static Dictionary<int, List<SkillData>> CharSkillData
    {
        get
        {
            if (skillData == null)
            {
                TextAsset asset = SceneTools.LoadResources("Skill", typeof(TextAsset)) as TextAsset;
                if (asset == null)
                {
                    return null;
                }
                List<SkillData> list = SkillData.LoadData(asset.text);
                if (list == null)
                {
                    return null;
                }
                skillData = new Dictionary<int, List<SkillData>>();
                foreach (var data in list)
                {
                    if (!skillData.ContainsKey(data.CharID))
                    {
                        skillData.Add(data.CharID, new List<SkillData>());
                    }
                    // Within one character, skills keep their order from the resource.
                    skillData[data.CharID].Add(data);
                }
                // Reading CharLevelDataSetList here loads the Char resource if it has not been
                // loaded yet.
                foreach (var data in CharLevelDataSetList)
                {
                    int charID = data.CharID;
                    // Characters with a CharID below 10 keep only their own skills: 5 is skipped,
                    // while 12 also receives the full list.
                    if (charID < 10)
                    {
                        continue;
                    }
                    if (!skillData.ContainsKey(charID))
                    {
                        // Stores the parsed list object itself, not a copy, so every character
                        // added on this path shares one list and a change made through one key
                        // shows under all of them.
                        skillData.Add(charID, list);
                    }
                    else
                    {
                        // Characters that already have skills get the full list appended to
                        // their own.
                        skillData[charID].AddRange(list);
                    }

                }
            }
            return skillData;
        }
    }
    //----------武器信息表
    public static List<WeaponData> WeaponDataList
    {
        // On first load, copies each weapon's per-level lists from WaveLevelInfoDatas into arrays
        // on its WeaponData; weapons with no wave-level rows keep whatever the WeaponInfo loader
        // set.
        get
        {
            if (weaponDataList == null)
            {
                TextAsset asset = SceneTools.LoadResources("WeaponInfo", typeof(TextAsset)) as TextAsset;
                weaponDataList = WeaponData.LoadWeaponData(asset.text);
                // WaveLevelInfoDatas builds a new map on every access, so it is read once into a
                // local rather than inside the loop.
                Dictionary<int, WaveLevelInfoClean> waveLevelInfoCleanMap = WaveLevelInfoDatas;
                WaveLevelInfoClean waveLevelInfoClean = null;
                for (int i = 0; i < weaponDataList.Count; i++)
                {
                    if (!waveLevelInfoCleanMap.ContainsKey(weaponDataList[i].id))
                    {
                        continue;
                    }
                    waveLevelInfoClean = waveLevelInfoCleanMap[weaponDataList[i].id];
                    // ToArray copies the lists, so these arrays keep their values if the map's
                    // lists change later; index n of each array is level row n of that weapon.
                    weaponDataList[i].Dmg = waveLevelInfoClean.dmgClean.ToArray();
                    weaponDataList[i].LoaderSize = waveLevelInfoClean.loaderSizeClean.ToArray();
                    weaponDataList[i].AtkRate = waveLevelInfoClean.atkRateClean.ToArray();
                    weaponDataList[i].UpgradeGold = waveLevelInfoClean.upgradeGoldClean.ToArray();
                    weaponDataList[i].Power = waveLevelInfoClean.powerClean.ToArray();
                }
            }
            return weaponDataList;
        }
    }
    //武器通过ID号区防止
    public static Dictionary<int, WeaponData> WeaponDataSet
    {
        get
        {
            // Built from WeaponDataList, which also runs the wave-level merge. Dictionary.Add
            // throws ArgumentException on a repeated weapon id, and since weaponDataSet is
            // assigned first, a map filled up to that point is what later accesses return.
            if (weaponDataSet == null)
            {
                weaponDataSet = new Dictionary<int, WeaponData>();
                foreach (var data in WeaponDataList)
                {
                    weaponDataSet.Add(data.id, data);
                }
            }
            return weaponDataSet;
        }
    }

    public static Dictionary<int, MissionData> MissionMap
    {
        get
        {
            if (missionMap == null)
            {
                TextAsset asset = SceneTools.LoadResources("Mission", typeof(TextAsset)) as TextAsset;
                MissionRoot MO = MissionRoot.LoadData(asset.text);
                missionMap = new Dictionary<int, MissionData>();
                foreach (var data in MO.Mission)
                {
                    // ObjValue1 is a comma-separated list of integers: "4,10" becomes [4, 10].
                    // int.Parse throws FormatException on an empty or non-numeric part, such as
                    // one left by a trailing comma.
                    string[] objectives = data.ObjValue1.Split(',');
                    data.ObjTarget = new List<int>();
                    foreach (string value in objectives)
                        data.ObjTarget.Add(int.Parse(value));
                    // Missions are keyed by Index through Add, so a repeated Index throws
                    // ArgumentException.
                    missionMap.Add(data.Index, data);
                }
            }
            return missionMap;
        }
    }

    public static Dictionary<int, MapTaskData> MapTaskMap
    {
        get
        {
            if (mapTaskMap == null)
            {
                TextAsset asset = SceneTools.LoadResources("MapTask", typeof(TextAsset)) as TextAsset;
                MapTaskRoot MO = MapTaskRoot.LoadData(asset.text);
                mapTaskMap = new Dictionary<int, MapTaskData>();
                foreach (var data in MO.MapTask)
                {
                    data.m_MissionList = new List<int>();
                    // MissionList is parsed the same way as mission objectives: "101,102" gives
                    // [101, 102], and a repeated MapID throws in Add.
                    string[] array = data.MissionList.Split(',');
                    foreach (string m in array)
                        data.m_MissionList.Add(int.Parse(m));
                    mapTaskMap.Add(data.MapID, data);
                }
            }
            return mapTaskMap;
        }
    }

    public static Dictionary<int, ItemData> ItemMap
    {
        get
        {
            if (itemMap == null)
            {
                TextAsset asset = SceneTools.LoadResources("Item", typeof(TextAsset)) as TextAsset;
                List<ItemData> list = ItemData.LoadData(asset.text);
                itemMap = new Dictionary<int, ItemData>();
                foreach (var data in list)
                {
                    // Add throws on a repeated ItemID. The map is assigned before the loop, so
                    // after such a throw the partly filled map is served and the load is not
                    // retried; the same holds for the maps below that use Add.
                    itemMap.Add(data.ItemID, data);
                }
            }
            return itemMap;
        }
    }
    public static Dictionary<int, DamagableItemData> DamagableItemMap
    {
        get
        {
            if (damagableItemMap == null)
            {
                TextAsset asset = SceneTools.LoadResources("DamagableItem", typeof(TextAsset)) as TextAsset;
                List<DamagableItemData> list = DamagableItemData.LoadData(asset.text);
                damagableItemMap = new Dictionary<int, DamagableItemData>();
                foreach (var data in list)
                {
                    // Keyed by damagableItemID; a repeated id throws in Add.
                    damagableItemMap.Add(data.damagableItemID, data);
                }
            }
            return damagableItemMap;
        }
    }

    public static Dictionary<int, ItemCloneData> ItemCloneMap
    {
        get
        {
            if (itemCloneMap == null)
            {
                TextAsset asset = SceneTools.LoadResources("ItemClone", typeof(TextAsset)) as TextAsset;
                List<ItemCloneData> list = ItemCloneData.LoadData(asset.text);
                itemCloneMap = new Dictionary<int, ItemCloneData>();
                foreach (var data in list)
                {
                    // Keyed by ItemID; a repeated id throws in Add.
                    itemCloneMap.Add(data.ItemID, data);
                }
            }
            return itemCloneMap;
        }
    }

    public static List<ItemCloneData> ItemCloneList
    {
        get
        {

            // Returns a new list on each call, so callers may reorder or trim it without touching
            // ItemCloneMap, though the ItemCloneData objects themselves are shared.
            List<ItemCloneData> list = new List<ItemCloneData>(ItemCloneMap.Values);



            return list;
        }
    }

    public static List<ItemData> ItemList
    {
        get
        {

            // A fresh copy of ItemMap's values on every call; the ItemData objects are shared with
            // the map.
            List<ItemData> list = new List<ItemData>(ItemMap.Values);
            return list;
        }
    }

    public static Dictionary<int, ItemPackData> ItemPackMap
    {
        get
        {
            if (itemPackMap == null)
            {
                TextAsset asset = SceneTools.LoadResources("ItemPack", typeof(TextAsset)) as TextAsset;
                List<ItemPackData> list = ItemPackData.LoadData(asset.text);
                itemPackMap = new Dictionary<int, ItemPackData>();
                foreach (var data in list)
                {
                    itemPackMap.Add(data.ItemID, data);
                }
            }
            return itemPackMap;
        }
    }

    public static List<ItemPackData> ItemPackList
    {
        get
        {

            // A fresh copy of ItemPackMap's values on every call; the ItemPackData objects are
            // shared with the map.
            List<ItemPackData> list = new List<ItemPackData>(ItemPackMap.Values);
            return list;
        }
    }

    /// <summary>
    /// Scans a copy of ItemPackMap's values for a matching ItemID. Because the map is keyed by
    /// ItemID, this finds the same row a direct lookup would, or null when the id is absent.
    /// </summary>
    public static ItemPackData getItemPackData(int itemID) {
        List<ItemPackData> list = new List<ItemPackData>(ItemPackMap.Values);
        foreach (var data in list)
        {
            if (data.ItemID == itemID)
            {
                return data;
            }
        }
        return null;
    }
    public static Dictionary<string, DropItemObject> DropItemObjMap {
        get {
            // dropItemObjMap is assigned before the resource is read, so if loading or a repeated
            // ObjName throws, later accesses get the empty or partial map and the load is not
            // retried.
            if (dropItemObjMap == null) {
                dropItemObjMap = new Dictionary<string, DropItemObject>();
                TextAsset asset = SceneTools.LoadResources("DropItem", typeof(TextAsset)) as TextAsset;
                List<DropItemObject> list = DropItemObject.LoadData(asset.text);
                foreach (var data in list) {
                    dropItemObjMap.Add(data.ObjName, data);
                }
            }
            return dropItemObjMap;
        }
    }

    public static Dictionary<InnateKey, InnateData> InnateMap
    {
        get
        {
            if (innateMap == null)
            {
                TextAsset asset = SceneTools.LoadResources("Innate", typeof(TextAsset)) as TextAsset;
                InnateRoot MO = InnateRoot.LoadData(asset.text);
                innateMap = new Dictionary<InnateKey, InnateData>();
                foreach (var datum in MO.Innate)
                {
                    // The key pairs InnateID with InnateLV, so one innate has one entry per level,
                    // and a repeated pair throws in Add. GetInnate builds a new InnateKey for each
                    // lookup, so it finds entries only as far as InnateKey's equality compares
                    // these two values.
                    innateMap.Add(new InnateKey(datum.InnateID, datum.InnateLV), datum);
                }
            }
            return innateMap;
        }
    }
    public static List<int> InnateList
    {
        get
        {
            // The HashSet drops ids repeated across levels: keys (5,1), (5,2) and (7,1) give a
            // list holding 5 and 7 once each, in no set order.
            HashSet<int> list = new HashSet<int>();
            foreach (InnateKey key in InnateMap.Keys)
                list.Add(key.id);

            return new List<int>(list);
        }
    }

    public static List<Achievement> AchievementList
    {
        get
        {
            if(achievementList == null)
            {
                TextAsset asset = SceneTools.LoadResources("Achievement", typeof(TextAsset)) as TextAsset;
                achievementList = Achievement.LoadData(asset.text);
                // Besides caching the list, fills AchievementDatas keyed by Index cast to int,
                // with the first row winning; GetAchievement depends on this side effect.
                AchievementDatas = new Dictionary<int, Achievement>();
                foreach(var data in achievementList)
                {
                    if (!AchievementDatas.ContainsKey((int)data.Index))
                    {
                        AchievementDatas.Add((int)data.Index, data);
                    }
                }
            }
            return achievementList;
        }
    }

    public static List<DailyTask> DailyTaskList
    {
        get
        {
            if (dailyTaskList == null)
            {
                TextAsset asset = SceneTools.LoadResources("DailyTask", typeof(TextAsset)) as TextAsset;
                dailyTaskList = DailyTask.LoadData(asset.text);
                // Also fills DailyTaskDatas keyed by Index cast to int, with the first row
                // winning; GetDailyTask reads only that map.
                DailyTaskDatas = new Dictionary<int, DailyTask>();
                foreach (var data in dailyTaskList)
                {
                    if (!DailyTaskDatas.ContainsKey((int)data.Index))
                    {
                        DailyTaskDatas.Add((int)data.Index, data);
                    }
                }
            }
            return dailyTaskList;
        }
    }

    public static List<LoadingInfo> LoadingInfoList
    {
        get
        {
            if (loadingInfoList == null)
            {
                TextAsset asset = SceneTools.LoadResources("LoadingInfo", typeof(TextAsset)) as TextAsset;
                loadingInfoList = LoadingInfo.LoadData(asset.text);
            }
            return loadingInfoList;
        }
    }

    public static DailyGainsRoot SignReward
    {
        get
        {
            if (signReward == null)
            {
                TextAsset asset = SceneTools.LoadResources("DailyGain", typeof(TextAsset)) as TextAsset;
                signReward = DailyGainsRoot.LoadData(asset.text);
            }
            return signReward;
        }
    }

    public static DailyGainsSRoot SignRewardS
    {
        get
        {
            if (nSignReward == null)
            {
                TextAsset asset = SceneTools.LoadResources("DailyGain1", typeof(TextAsset)) as TextAsset;
                // Reads the DailyGain1 resource through NewLoadData, separately from the DailyGain
                // table behind SignReward.
                nSignReward = DailyGainsSRoot.NewLoadData(asset.text);
            }
            return nSignReward;
        }
    }

    public static List<MultiMapData> MultiMapDataList
    {
        get
        {
            if (multiMapDataList == null)
            {
                TextAsset asset = SceneTools.LoadResources("MultiMap", typeof(TextAsset)) as TextAsset;
                multiMapDataList = MultiMapData.LoadData(asset.text);
            }
            return multiMapDataList;
        }
    }


    /// <summary>
    /// level is 1-based, so level 1 reads row 0; level 0 or a level past the row count throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static int GetLevelExp(int level)
    {
        return LevelExps[level - 1].exp;
    }

    /// <summary>
    /// Uses the same 1-based row indexing as GetLevelExp and returns the row's QLevel.
    /// </summary>
    public static int GetLevelDiamond(int level)
    {
        return LevelExps[level - 1].QLevel;
    }

    public static LevelData GetCharacterLevelData(int charID, int level)
    {
        foreach (var data in CharLevelDataSetList)
        {
            if (data.CharID == charID)
            {
                // Clamps a level above the character's level count down to the last level, e.g.
                // asking for 8 with 5 levels reads AllLevels[4]; levels below 1 are not raised and
                // throw.
                if (data.AllLevels.Count < level)
                {
                    level = data.AllLevels.Count;
                }
                return data.AllLevels[level - 1];
            }
        }

        // Only the first row with a matching CharID is used; a null result with this log line
        // means no row matched.
        Debug.Log("No Character Found in XML ( CharID = " + charID + " )");
        return null;
    }

    /// <summary>
    /// Looks in every dataset named ChargeName for the ChargeDesc entry whose id equals number and
    /// returns its packId, or an empty string when nothing matches.
    /// </summary>
    public static string GetChargeLevelData(string ChargeName, string number)
    {
        foreach (var data in ChargeDataSetList)
        {
            if (data.ChargeName == ChargeName)
            {
                foreach (var chargeData in data.ChargeDesc)
                {
                    if (chargeData.id == number)
                    {
                        return chargeData.packId;
                    }
                }
            }
        }

        Debug.Log("GetChargeLevelData No ChargeName Found in XML = ChargeName = " + ChargeName + " number：" + number);
        return string.Empty;
    }


    /// <summary>
    /// Works the other way round from GetChargeLevelData: it matches on packId and returns id.
    /// </summary>
    public static string GetChargeID(string ChargeName, string number)
    {
        Debug.Log("ChargeName:" + ChargeName + "   number:" + number);
        foreach (var data in ChargeDataSetList)
        {
            if (data.ChargeName == ChargeName)
            {
                foreach (var chargeData in data.ChargeDesc)
                {
                    if (chargeData.packId == number)
                    {
                        return chargeData.id;
                    }
                }
            }
        }

        Debug.Log("GetChargeID No ChargeName Found in XML = ChargeName = " + ChargeName + " number：" + number);
        return string.Empty;
    }

    public static int GetChargeListIndex(string ChargeName, string number)
    {
        // Counts ChargeDesc entries from 1 across every dataset named ChargeName, giving the
        // 1-based position of the match: ids a, b, c with number b return 2. If several datasets
        // share the name, the count carries on from one to the next.
        int index = 0;
        foreach (var data in ChargeDataSetList)
        {
            if (data.ChargeName == ChargeName)
            {
                foreach (var chargeData in data.ChargeDesc)
                {
                    index++;
                    if (chargeData.id == number)
                    {
                        return index;
                    }
                }
            }
        }
        Debug.Log("GetChargeType No ChargeName Found in XML = ChargeName = " + ChargeName + " number：" + number);
        // When nothing matches this returns 1, the same value as a match on the first entry.
        return 1;
    }

    /// <summary>
    /// Returns the packType of the entry whose id matches, or 0 when none does.
    /// </summary>
    public static int GetChargeType(string ChargeName, string number)
    {
        foreach (var data in ChargeDataSetList)
        {
            if (data.ChargeName == ChargeName)
            {
                foreach (var chargeData in data.ChargeDesc)
                {
                    if (chargeData.id == number)
                    {
                        return chargeData.packType;
                    }
                }
            }
        }
        Debug.Log("GetChargeType No ChargeName Found in XML = ChargeName = " + ChargeName + " number：" + number);
        return 0;
    }

    public static WeaponData GetWeaponData(int gunID)
    {
        if (WeaponDataSet.ContainsKey(gunID))
        {
            return WeaponDataSet[gunID];
        }
        else
        {            
            // Unknown gunIDs fall back to weapon 71's data; if 71 is absent too, the indexer
            // throws KeyNotFoundException.
            return WeaponDataSet[71];
        }
    }

    public static CharacterShopData GetCharacterShopData(int charID)
    {
        // There is no existence check here, so an unknown charID throws KeyNotFoundException.
        return ShopWeapons[charID];
    }

    /// <summary>
    /// Maps each id in the shop row's weapons list to its WeaponData, in the same order; an unknown
    /// character or weapon id throws KeyNotFoundException.
    /// </summary>
    public static List<WeaponData> GetCharacterWeaponData(int charID)
    {
        List<WeaponData> weaponData = new List<WeaponData>();
        CharacterShopData data = ShopWeapons[charID];
        foreach (int id in data.weapons)
        {
            weaponData.Add(WeaponDataSet[id]);
        }
        return weaponData;
    }

    public static MapData GetMapData(int mapId)
    {
        // These two ids skip the arithmetic below and search the scenes by sceneID from the end,
        // so the last scene with sceneID 11 or 66 wins. With no match, the last scene's first map
        // is used.
        if (mapId == 1101 || mapId == 6601)
        {
            SceneData data = null;
            for (int i = SceneDatas.Count - 1; i >= 0; i--)
            {
                data = SceneDatas[i];
                if (data == null)
                    continue;
                else if (data.sceneID == 11 && mapId == 1101)
                {
                    return data.maps[0];
                }
                else if (data.sceneID == 66 && mapId == 6601)
                {
                    return data.maps[0];
                }
            }

            return SceneDatas[SceneDatas.Count - 1].maps[0];
        }

        // Other ids split into hundreds for the scene and remainder for the map, both 1-based: 305
        // gives SceneDatas[2].maps[4].
        int sceneid = mapId / 100 - 1;
        int mapid = 0;
        // For ids 1100 to 1199 the map index drops by one more: 1103 gives scene 10, map 1. The id
        // 1101 never reaches here because it is handled above.
        if (sceneid == 10)   //1101 npc 关卡
        {
            mapid = mapId % 100 - 2;
        }
        else
        {
            mapid = mapId % 100 - 1;
        }

        return SceneDatas[sceneid].maps[mapid];
    }

    /// <summary>
    /// Searches every character's skill list in dictionary order and returns the first row with a
    /// matching SkillID. The same skill can sit under several characters, so whichever list is
    /// enumerated first supplies it.
    /// </summary>
    public static SkillData GetSkillData(int skillID)
    {
        foreach (var data in CharSkillData.Values)
        {
            foreach (var skill in data)
            {
                if (skill.SkillID == skillID)
                {
                    return skill;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null instead of throwing for an unknown id; GetMapTask, GetItem, GetDamagableItem
    /// and GetCloneItem below follow the same check-then-index pattern.
    /// </summary>
    public static MissionData GetMission(int iMissionId)
    {
        if (MissionMap.ContainsKey(iMissionId))
        {
            return MissionMap[iMissionId];
        }

        return null;
    }

    public static MapTaskData GetMapTask(int iMapId)
    {
        if (MapTaskMap.ContainsKey(iMapId))
        {
            return MapTaskMap[iMapId];
        }

        return null;
    }

    public static ItemData GetItem(int iItemId)
    {
        if (ItemMap.ContainsKey(iItemId))
        {
            return ItemMap[iItemId];
        }

        return null;
    }
    public static DamagableItemData GetDamagableItem(int damagableItemID) {
        if (DamagableItemMap.ContainsKey(damagableItemID)) {
            return DamagableItemMap[damagableItemID];
        }

        return null;
    }


    public static ItemCloneData GetCloneItem(int iItemId)
    {
        if (ItemCloneMap.ContainsKey(iItemId))
        {
            return ItemCloneMap[iItemId];
        }

        return null;
    }

    public static InnateData GetInnate(int id, int level)
    {
        // Level 0 has no row of its own: it builds a new InnateData from the id and the level-1
        // row's InnateName, so level 1 must exist for that id.
        if (level == 0)
        {
            InnateData t = GetInnate(id, level + 1);

            InnateData oo = new InnateData(id, t.InnateName);
            return oo;
        }


        // Other levels use the composite key and give null when that id and level pair is absent.
        InnateKey key = new InnateKey(id, level);
        if (InnateMap.ContainsKey(key))
        {
            return InnateMap[key];
        }
        return null;
    }

    public static DailyGain GetSignReward(int day)
    {
        // day goes straight to DailyGain's indexer with no offset, unlike the 1-based GetLevelExp.
        return SignReward.DailyGain[day];
    }

    public static Achievement GetAchievement(int id)
    {
        // Reading AchievementList runs the load that fills AchievementDatas; the local exists only
        // to call the getter.
        if (achievementList == null)
        {
            var achData = AchievementList;
        }
        Achievement result = null;
        // A missing id makes the dictionary indexer throw KeyNotFoundException, which is caught
        // and turned into null.
        try
        {
            result = AchievementDatas[id];
        }
        catch (Exception ex)
        {
            return null;
        }
        return result;
    }

    public static DailyTask GetDailyTask(int id)
    {
        // Reading DailyTaskList fills DailyTaskDatas on first use; a missing id is then caught and
        // returned as null, as in GetAchievement.
        if (dailyTaskList == null)
        {
            var achData = DailyTaskList;
        }
        DailyTask result = null;
        try
        {
            result = DailyTaskDatas[id];
        }
        catch(Exception ex)
        {
            return null;
        }
        return result;
    }

    public static MultiMapData GetMultiDataByMapId(int iMapId)
    {
        foreach (var data in MultiMapDataList)
        {
            // Multi-map rows store their mapID offset by 10000, so 305 matches the row with mapID
            // 10305; null when none does.
            if (data.mapID == iMapId + 10000)
            {
                return data;
            }
        }

        return null;
    }

    public static int GetMapLevel(int iMapID, GameMode mode)
    {
        // LANGame and InterGame read their level from the MultiMap rows; every other mode goes
        // through GetMapData and the Map resource.
        if (mode == GameMode.LANGame || mode == GameMode.InterGame)
        {
            return GetMultiDataByMapId(iMapID).Level;
        }
        else
        {
            return GetMapData(iMapID).Level;
        }
    }

    /// <summary>
    /// Each cache stays null until its property first loads it; the fields are private to this
    /// class and never reset here, so a filled cache lasts for the rest of the run.
    /// </summary>
    private static List<CharacterDataSet> charDataSetList;
    private static List<LevelExpData> levelExps = null;
    private static List<ChargeDataSet> chargeDataSetList;
    private static List<SceneData> sceneDatas;
    private static List<WeaponData> weaponDataList;
    private static List<LoadingInfo> loadingInfoList;
    private static List<MultiMapData> multiMapDataList;
    /// <summary>
    /// Raw wave-level rows only; the grouped map built from them is not cached.
    /// </summary>
    private static List<WaveLevelInfoData> waveLevelInfoDataList;
    private static List<RankGiftData> rankGiftList;

    //可破坏物的血量数据
    private static Dictionary<int, DamagableItemZerosDataTest> damagableItems;

    private static Dictionary<int, MonsterData> monsterDatas;
    private static Dictionary<int, MonsterWaveData> monsterWaves;
    private static Dictionary<int, CharacterShopData> shopWeapons;
    private static Dictionary<int,WeaponData> weaponDataSet;
    private static Dictionary<int, List<SkillData>> skillData;
	
    private static Dictionary<int,MissionData> missionMap;
    private static Dictionary<int,MapTaskData> mapTaskMap;
    private static Dictionary<int,ItemData> itemMap;
    private static Dictionary<int, DamagableItemData> damagableItemMap;
    private static Dictionary<int, ItemCloneData> itemCloneMap;
    private static Dictionary<int, ItemPackData> itemPackMap;
    private static Dictionary<InnateKey, InnateData> innateMap;
    private static Dictionary<string, DropItemObject> dropItemObjMap;
    private static List<Achievement> achievementList;
    /// <summary>
    /// Filled only as a side effect of the AchievementList getter, not from a resource of its own.
    /// </summary>
    private static Dictionary<int, Achievement> AchievementDatas;
    private static List<DailyTask> dailyTaskList;
    /// <summary>
    /// Filled only as a side effect of the DailyTaskList getter.
    /// </summary>
    private static Dictionary<int, DailyTask> DailyTaskDatas;
	
    private static DailyGainsRoot signReward;
    private static DailyGainsSRoot nSignReward;

    private static int countIndex;
    //兑换码
    private static List<DuiHuaMaData> duiHuanMaNums;
}
