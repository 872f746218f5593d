/*
 * Reads and writes encrypted XML files in persistentDataPath that are tied to the device key. One
 * is a settlement file with a single NeedData element of counters, and the other is a wheel file
 * of TempItem entries. It also builds TempItem lists from the TurnTable resource. Both save
 * methods build an XmlDocument, encrypt its InnerXml with GameDES keyed by
 * CommonFunction.getDesDeviceID, and write the cipher text as UTF-8 bytes. GetSettlementNeedData
 * reverses those steps. Items loaded from the resource get a "bg_" image prefix, which
 * ParseImagePath strips again when the items are saved.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System;
using System.Text;
using VelteLix;
using System.Collections.Generic;

/// <summary>
/// 制造商店的配置文件
/// 包括已经生成的商店配置文件
/// 商店结算文件
/// </summary>
public class ProductionBoutiques : MonoBehaviour
{

    string fliePath;

    /// <summary>
    /// 创建商店结算文件位置，本地路径
    /// </summary>
    string _settlementDataPath;

    /// <summary>
    /// Recomputed on every read. The settlement file sits directly under persistentDataPath and is
    /// shared by the read, save and delete methods.
    /// </summary>
    public string SettlementDataPath
    {
        get
        {

            return UnityEngine.Application.persistentDataPath + "/SettlementNeedData.xml";
        }
    }

    /// <summary>
    /// Target file written by SaveTempItemToXml.
    /// </summary>
    public string FliePath
    {
        get
        {
            return UnityEngine.Application.persistentDataPath + "/LuckWheelData.xml";
        }
    }

    /// <summary>
    /// Directory handed to CommonFunction.deleteFile when the settlement file cannot be decrypted.
    /// </summary>
    public string DirPath
    {
        get
        {

            return UnityEngine.Application.persistentDataPath;
        }
    }

    /// <summary>
    /// 读取结算数据
    /// </summary>
    /// <returns></returns>
    public SettlementNeedData GetSettlementNeedData()
    {

        SettlementNeedData settlement = new SettlementNeedData();

        XmlDocument xmlDoc = new XmlDocument();
        // Any exception from opening, reading or parsing the file, including a missing file under
        // FileMode.Open, makes the method return null, so callers must handle null.
        try
        {
            string content = string.Empty;
            using (FileStream fs = new FileStream(SettlementDataPath, FileMode.Open))
            {

                byte[] buffur = new byte[0];
                BinaryReader sReader = new BinaryReader(fs);
                sReader.BaseStream.Seek(0, SeekOrigin.Begin);

                // Reads the whole file in one call, with the stream length cast to int.
                buffur = sReader.ReadBytes((int)(sReader.BaseStream.Length));

                // The file holds cipher text stored as UTF-8, matching how SaveSettlementNeedData
                // writes it.
                content = Encoding.UTF8.GetString(buffur, 0, buffur.Length);
                fs.Close();
                // If decryption fails, for example because the file was written under a different
                // device ID key, the method calls deleteFile on DirPath, asks the app to quit and
                // returns null.
                try
                {
                    GameDES des = new GameDES();
                    des.Key = CommonFunction.getDesDeviceID();
                    content = des.Decrypt(content);
                }
                catch (System.Exception)
                {
                    Debug.Log("解密文件出错，需要删除配置文件重新启动游戏~~~");
                    CommonFunction.deleteFile(this.DirPath);
                    Application.Quit();
                    return null;
                }
            }

            xmlDoc.LoadXml(content);
        }
        catch
        {
            return null;
        }
        // Only the first NeedData node is read. A missing attribute or a value that does not parse
        // throws here, outside the try, so the exception reaches the caller.
        XmlNodeList nodeList = xmlDoc.SelectNodes("//SettlementDatas/NeedData");
        settlement.Integral = int.Parse(nodeList[0].Attributes["Integral"].Value);
        settlement.LotteryNumber = int.Parse(nodeList[0].Attributes["LotteryNumber"].Value);
        settlement.FreeLotteryNumber = int.Parse(nodeList[0].Attributes["FreeLotteryNumber"].Value);
        settlement.ExtraLotteryNumber = int.Parse(nodeList[0].Attributes["ExtraLotteryNumber"].Value);
        // bool.Parse accepts the "True" and "False" text that bool.ToString produces on save.
        settlement.WarnEveryDay = bool.Parse(nodeList[0].Attributes["WarnEveryDay"].Value);
        settlement.TaskPrize = int.Parse(nodeList[0].Attributes["TaskPrize"].Value);
        return settlement;
    }
    /// <summary>
    /// 保存数据到XML
    /// </summary>
    /// <param name="settlement"></param>
    /// <returns></returns>
    public bool SaveSettlementNeedData(SettlementNeedData settlement)
    {
        // Builds SettlementDatas holding one NeedData element with one attribute per field. The
        // reader looks attributes up by name, so their order does not matter.
        XmlDocument document = new XmlDocument();
        document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
        XmlElement element = document.CreateElement("SettlementDatas");
        document.AppendChild(element);

        XmlElement childElement = document.CreateElement("NeedData");
        //添加积分属性
        XmlAttribute integralAttr = document.CreateAttribute("Integral");
        integralAttr.Value = settlement.Integral.ToString();
        childElement.Attributes.Append(integralAttr);
        //添加免费抽奖属性
        XmlAttribute freeNumberAttr = document.CreateAttribute("FreeLotteryNumber");
        freeNumberAttr.Value = settlement.FreeLotteryNumber.ToString();
        childElement.Attributes.Append(freeNumberAttr);
        //添加追加次数属性						
        XmlAttribute extraAttr = document.CreateAttribute("ExtraLotteryNumber");
        extraAttr.Value = settlement.ExtraLotteryNumber.ToString();
        childElement.Attributes.Append(extraAttr);
        //添加商店次数
        XmlAttribute lotteryNumberAttr = document.CreateAttribute("LotteryNumber");
        lotteryNumberAttr.Value = settlement.LotteryNumber.ToString();
        childElement.Attributes.Append(lotteryNumberAttr);
        //商店转盘每日警告标志
        XmlAttribute warnAttr = document.CreateAttribute("WarnEveryDay");
        warnAttr.Value = settlement.WarnEveryDay.ToString();
        childElement.Attributes.Append(warnAttr);
        //商店任务道具数量
        XmlAttribute taskAttr = document.CreateAttribute("TaskPrize");
        taskAttr.Value = settlement.TaskPrize.ToString();
        childElement.Attributes.Append(taskAttr);
        element.AppendChild(childElement);

        // The key must match the one used when reading, or GetSettlementNeedData takes its
        // delete-and-quit path.
        GameDES des = new GameDES();
        des.Key = CommonFunction.getDesDeviceID();
        string encryText = des.Encrypt(document.InnerXml);
        //保存缓存文件到本地
        using (FileStream fs = new FileStream(SettlementDataPath, FileMode.Create, FileAccess.Write)) //创建写入文件
        {
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(encryText);
            fs.Write(buffer, 0, buffer.Length);
        }
        // Returns true whenever it gets this far; write errors surface as exceptions instead of
        // false.
        return true;
    }

    /// <summary>
    /// 根据Level 读取TempItem
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public List<TempItem> GetAssignLevelTempItem(string level)
    {
        List<TempItem> tempItems = new List<TempItem>();

        // level is inserted into the XPath unquoted, so a numeric string such as "3" selects
        // TurnTable[@id=3] under ArrayOfBoutique.
        TextAsset boutTable = SceneTools.LoadResources("TurnTable") as TextAsset;
        MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(boutTable.text));
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(ms);
        XmlNodeList nodeList = xmlDoc.SelectNodes("//ArrayOfBoutique/TurnTable[@id=" + level + "]");
        // Only the first matching TurnTable is used. Each of its child nodes must carry every
        // attribute read below, or parsing throws.
        foreach (XmlNode node in nodeList[0].ChildNodes)
        {

            TempItem temp = new TempItem();

            temp.Id = int.Parse(node.Attributes["Id"].Value);
            temp.Level = int.Parse(node.Attributes["Level"].Value);
            temp.MainType = int.Parse(node.Attributes["MainType"].Value);
            temp.Type = int.Parse(node.Attributes["Type"].Value);
            // Parsed with the invariant culture, so the resource must use a decimal point whatever
            // the device locale.
            temp.Odds = float.Parse(node.Attributes["Odds"].Value, System.Globalization.CultureInfo.InvariantCulture);
            // The amount is the element's text content; for example, text 50 gives ValueNumber 50.
            temp.ValueNumber = int.Parse(node.InnerText);
            // The "bg_" prefix added here is removed by ParseImagePath on save.
            temp.Image = "bg_" + node.Attributes["Image"].Value;

            temp.ItemBack = LoadBackPicByLevel(temp.Level);

            // Items loaded from the resource start unshielded, and PositionNumber keeps its
            // default.
            temp.IsShield = false;
            tempItems.Add(temp);
        }
        return tempItems;
    }

    /// <summary>
    /// Maps item level to a background: levels 1 and 2 give green, 3 gives orange, and 4 and 5 give
    /// red. Any other level, such as 0 or 6, gives grayPic.
    /// </summary>
    private BackColor LoadBackPicByLevel(int level)
    {
        switch (level)
        {
            case 1:
            case 2:
                return BackColor.greenPic;
            case 3:
                return BackColor.orangePic;
            case 4:
            case 5:
                return BackColor.redPic;
            default:
                return BackColor.grayPic;
        }
    }

    /// <summary>
    /// 保存数据到XML
    /// </summary>
    /// <param name="tempItems"></param>
    /// <returns></returns>
    public bool SaveTempItemToXml(List<TempItem> tempItems)
    {
        // Writes one TempItem element per list entry under TempDatas, with ValueNumber as inner
        // text. It adds IsShield and PositionNumber to the resource's attributes. An empty list
        // still writes a file containing an empty TempDatas.
        XmlDocument document = new XmlDocument();
        document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
        XmlElement element = document.CreateElement("TempDatas");
        document.AppendChild(element);
        foreach (var t in tempItems)
        {
            XmlElement childElement = document.CreateElement("TempItem");

            XmlAttribute IdAttr = document.CreateAttribute("Id");
            IdAttr.Value = t.Id.ToString();
            childElement.Attributes.Append(IdAttr);

            XmlAttribute levelAttr = document.CreateAttribute("Level");
            levelAttr.Value = t.Level.ToString();
            childElement.Attributes.Append(levelAttr);

            XmlAttribute mainTypeAttr = document.CreateAttribute("MainType");
            mainTypeAttr.Value = t.MainType.ToString();
            childElement.Attributes.Append(mainTypeAttr);

            XmlAttribute kindAttr = document.CreateAttribute("Type");
            kindAttr.Value = t.Type.ToString();
            childElement.Attributes.Append(kindAttr);

            XmlAttribute oddsAttr = document.CreateAttribute("Odds");
            // Formatted with the current culture.
            oddsAttr.Value = t.Odds.ToString();
            childElement.Attributes.Append(oddsAttr);
            XmlAttribute imageAttr = document.CreateAttribute("Image");
            // Stored without the "bg_" prefix, in the same form as the resource's Image attribute.
            imageAttr.Value = ParseImagePath(t.Image);
            childElement.Attributes.Append(imageAttr);

            XmlAttribute isShieldAttr = document.CreateAttribute("IsShield");
            isShieldAttr.Value = t.IsShield.ToString();
            childElement.Attributes.Append(isShieldAttr);

            XmlAttribute posNumberAttr = document.CreateAttribute("PositionNumber");
            posNumberAttr.Value = t.PositionNumber.ToString();
            childElement.Attributes.Append(posNumberAttr);
            childElement.InnerText = t.ValueNumber.ToString();
            element.AppendChild(childElement);
        }

        // Same device-keyed encryption as the settlement file.
        GameDES des = new GameDES();
        des.Key = CommonFunction.getDesDeviceID();
        string encryText = des.Encrypt(document.InnerXml);
        //保存缓存文件到本地
        using (FileStream fs = new FileStream(FliePath, FileMode.Create, FileAccess.Write)) //创建写入文件
        {
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(encryText);
            fs.Write(buffer, 0, buffer.Length);
        }
        return true;
    }


    /// <summary>
    /// Drops the first underscore segment: "bg_star" gives "star" and "bg_gold_big" gives
    /// "gold_big". A string with no underscore, or with three or more underscores, is returned
    /// unchanged.
    /// </summary>
    private string ParseImagePath(string imagePath)
    {
        string[] paths = imagePath.Split('_');
        if (paths.Length == 2)
        {
            return paths[1];
        }
        if (paths.Length == 3)
        {
            return paths[1] + "_" + paths[2];
        }

        return imagePath;
    }

    public void DelectNeedData()
    {
        // File.Delete does not throw when the file is absent.
        File.Delete(SettlementDataPath);
    }

}
