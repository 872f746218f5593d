/*
 * Loads the saved player profile from a file into a PlayerStoreData. DecryptAndDeserialize trims
 * the file text so it begins with an XML declaration prefix, then tries XmlSerializer first. If
 * that gives null, DecryptAndAttributes parses the same text attribute by attribute. A file with
 * no usable text instead clears a flag, deletes the persistent data path and asks the app to quit.
 * Whenever either method returns, the result is a PlayerStoreData object, not null.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System;
using VelteLix;
/// <summary>
/// 读档
/// </summary>
public class LoadStoredDataManager 
{

    /// <summary>
    /// Execution continues after Application.Quit, so unusable text returns the default-constructed
    /// data. Exceptions thrown by Deserialize are not caught here and reach the caller.
    /// </summary>
    public static PlayerStoreData DecryptAndDeserialize(string filename)
    {
        Debug.Log("ReadFile:" + filename);
        PlayerStoreData data = new PlayerStoreData();

        // 2014/5/15 避免货币数据超过int16情况出错
        PlayerStoreData.GetBackUpMoneyData();
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerStoreData));
        String text = CommonFunction.ReadFile(filename);
        // Rebuilds the text as "<?xml version" plus everything from the first '='. For example,
        // ab<?xml version="1.0"?><x/> becomes <?xml version="1.0"?><x/>. A null read, or text with
        // no '=', becomes empty.
        int versionIndex = text == null ? -1 : text.IndexOf("=");
        text = versionIndex < 0 ? string.Empty : "<?xml version" + text.Substring(versionIndex);
        // Empty text marks the file as unusable: decryptXMLFlag is cleared, the persistent data
        // path is passed to deleteFile and the app is asked to quit.
        if (text == string.Empty)
        {
            Debug.Log("解密文件出错，需要删除配置文件重新启动游戏~~~");
            GameData.decryptXMLFlag = false;
            CommonFunction.deleteFile(Application.persistentDataPath);
            Application.Quit();
        }
        else
        {
            data = serializer.Deserialize(new StringReader(text)) as PlayerStoreData;
            // A null result falls back to manual attribute parsing of the same text; a non-null
            // result goes through setObsValue.
            if (data == null)
            {
                data = DecryptAndAttributes(text);
            }
            else
            {
                // 2014/5/15 避免货币数据超过int16情况出错
                PlayerStoreData.setObsValue(data);
            }
        }

        return data;
    }


    /// <summary>
    /// Builds a PlayerStoreData by hand from the root PlayerStoreData element's attributes and its
    /// gunPack, charData, achieveData and mapData children. Defaults are set first. If any step
    /// throws, the catch logs it and returns the partly filled object, with everything after the
    /// failing step left as constructed. Every attribute read through .Value is required, except
    /// charName and FinishTime, which become empty strings when absent.
    /// </summary>
    public static PlayerStoreData DecryptAndAttributes(string readXml)
    {
        PlayerStoreData newdt = new PlayerStoreData();

        try
        {
            newdt.settings = new GameSetting(); //new added for setting
            // Three item slots, each marked -1.
            newdt.itemPackage = new int[3];
            newdt.itemPackage[0] = -1;
            newdt.itemPackage[1] = -1;
            newdt.itemPackage[2] = -1;
            newdt.innateList = new List<CharacterInnateData>();
            newdt.itemsList = new List<CharacterItemData>();
            newdt.taskData = new TaskStoreData();
            newdt.dailyTaskData = new DailyTaskStoreData();
            newdt.loadSceneFlag = false;

            newdt.remainGuides = new List<int>();
            // remainGuides gets the 12 IDs 0 through 11.
            for (int i = 0; i < 12; i++)
            {
                newdt.remainGuides.Add(i);
            }

            // 2014/5/27 加载可用的碎片信息
            newdt.avaliableLoadingInfoIDs = new List<int>();

            // 解锁地图信息
            newdt.UnLockMapIDs = new List<int>();

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities the text refers
            // to.
            doc.XmlResolver = null;

            doc.LoadXml(readXml);

            XmlNode node = doc.SelectSingleNode("PlayerStoreData");
            newdt.Diamond = StringUtil.chgInt(node.Attributes["diamond"].Value);
            newdt.Gold = StringUtil.chgInt(node.Attributes["gold"].Value);
            newdt.Level = StringUtil.chgInt(node.Attributes["level"].Value);

            //读取GunPack表数据
            List<CharacterArmData> gunPackList = new List<CharacterArmData>();

            XmlNode gunPackNode = node.SelectSingleNode("gunPack");

            XmlNodeList gunNodeList = gunPackNode.ChildNodes;
            // Each gunPack child becomes one CharacterArmData with only id and grade filled.
            foreach (XmlNode gunInfo in gunNodeList)
            {
                CharacterArmData gun = new CharacterArmData();
                int id = StringUtil.chgInt(gunInfo.Attributes["id"].Value);
                int grade = StringUtil.chgInt(gunInfo.Attributes["grade"].Value);
                gun.id = id;
                gun.grade = grade;
                gunPackList.Add(gun);
            }
            newdt.gunPack = gunPackList;

            //读取角色列表
            XmlNode charSlotNode = node.SelectSingleNode("charData");
            XmlNodeList charList = charSlotNode.ChildNodes;

            List<CharacterStoreData> listPerCharSlot = new List<CharacterStoreData>();
            foreach (XmlNode charInfo in charList)
            {
                CharacterStoreData playerCharSlot = new CharacterStoreData();
                int charID = StringUtil.chgInt(charInfo.Attributes["charID"].Value);
                string charName = charInfo.Attributes["charName"] == null ? string.Empty : StringUtil.chgSpace(charInfo.Attributes["charName"].Value);
                XmlNodeList wqList = charInfo.ChildNodes;

                // 2014/4/23 除开未知角色
                if (charID != 0)
                {
                    //武器列表：目前只获取选中的武器
                    int selectGunID = StringUtil.chgInt(wqList.Item(0).Attributes["currentGunID"].Value);

                    // Only the first child element's currentGunID is read, and only for a non-zero
                    // charID; for charID 0, outfit is left as constructed.
                    playerCharSlot.outfit = new CharacterOutfitData(selectGunID);
                }

                int tryGunID = StringUtil.chgInt(charInfo.Attributes["TryGunID"].Value);

                bool isLocked = StringUtil.chgBool(charInfo.Attributes["isLocked"].Value);
                bool useDiamond = StringUtil.chgBool(charInfo.Attributes["useDiamond"].Value);
                int unlockMoney = StringUtil.chgInt(charInfo.Attributes["unlockMoney"].Value);

                playerCharSlot.charID = charID;
                playerCharSlot.charName = charName;
                playerCharSlot.isLocked = isLocked;
                playerCharSlot.TryGunID = tryGunID;
                // endlessRecord and obtainedSkillList are set to new empty objects instead of
                // being read from the file.
                playerCharSlot.endlessRecord = new EndlessChallengeRecord();

                playerCharSlot.obtainedSkillList = new List<CharacterSkillData>();
                playerCharSlot.useDiamond = useDiamond;
                playerCharSlot.unlockMoney = unlockMoney;
                listPerCharSlot.Add(playerCharSlot);

                Debug.Log("CharID:" + charID + " EnCharName:" + charName + " IsLocked:" + isLocked + " UseDiamond:" +
                          useDiamond + " UnlockMoney:" + unlockMoney);

            }
            newdt.charData = listPerCharSlot.ToArray();

            XmlNode achieveNode = node.SelectSingleNode("achieveData");
            XmlNodeList questNodeList = achieveNode.ChildNodes;

            List<AchieveData> achieveDataList = new List<AchieveData>();
            for (int i = 0; i < questNodeList.Count; i++)
            {
                AchieveData achieveData = new AchieveData();
                achieveData.AchieveId = StringUtil.chgInt(questNodeList[i].Attributes["AchieveId"].Value);
                // State accepts an enum member name, or a number, since Enum.Parse also takes
                // numeric strings. An unknown value throws and stops parsing at this point.
                achieveData.State = (TaskState)(int)System.Enum.Parse(typeof(TaskState), questNodeList[i].Attributes["State"].Value.ToString());
                achieveData.Arg = StringUtil.chgInt(questNodeList[i].Attributes["Arg"].Value);
                achieveData.FinishTime = questNodeList[i].Attributes["FinishTime"] == null ? string.Empty : StringUtil.chgSpace(questNodeList[i].Attributes["FinishTime"].Value);
                achieveData.receiveGift = StringUtil.chgInt(questNodeList[i].Attributes["receiveGift"].Value);

                achieveDataList.Add(achieveData);
            }

            newdt.achieveData = new AchieveStoreData();
            newdt.achieveData.achieveData = achieveDataList;

            XmlNode mapNode = node.SelectSingleNode("mapData");
            XmlNodeList mapNodeList = mapNode.ChildNodes;

            List<MapStoreData> mapDataList = new List<MapStoreData>();

            for (int i = 0; i < mapNodeList.Count; i++)
            {
                MapStoreData mapData = new MapStoreData();
                mapData.mapID = StringUtil.chgInt(mapNodeList[i].Attributes["mapID"].Value);
                mapData.star = StringUtil.chgInt(mapNodeList[i].Attributes["star"].Value);
                mapData.bestTime = StringUtil.chgInt(mapNodeList[i].Attributes["bestTime"].Value);
                mapDataList.Add(mapData);
            }

            newdt.mapData = new List<MapStoreData>();
            newdt.mapData = mapDataList;
        }
        catch (System.Exception e)
        {
            // Logs the exception and swallows it, so the caller still gets newdt.
            Debug.Log(e.Message + "\n" + e.StackTrace);
        }

        return newdt;
    }


}
