using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using VelteLix;

/// <summary>
/// The lucky wheel's prize store: the points prizes (TurnTable level 5), their pictures, and the
/// wheel list saved by ProductionBoutiques and its shield state.
/// </summary>
public class BoutiqueStoreHouseManager : MonoBehaviour
{
    // TurnTable level whose prizes are bought with points.
    private const string PrizeLevel = "5";

    /// <summary>
    /// True when the saved wheel list has a shielded prize, that is a luck boost was bought for it.
    /// False with no saved list or one that does not decrypt.
    /// </summary>
    public bool IsShiedState
    {
        get { return LoadSavedList().Exists(item => item.IsShield); }
    }

    /// <summary>
    /// The list saved by ProductionBoutiques.SaveTempItemToXml; empty when there is none or it
    /// does not decrypt.
    /// </summary>
    public List<TempItem> LoadSavedList()
    {
        List<TempItem> list = new List<TempItem>();
        if (!GetComponent<BoutiqueChecker>().IsHasSaveList())
        {
            return list;
        }
        string content = CommonFunction.ReadFile(GetComponent<ProductionBoutiques>().FliePath);
        if (content == string.Empty)
        {
            return list;
        }
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.LoadXml(content);
            foreach (XmlNode node in xmlDoc.SelectNodes("//TempDatas/TempItem"))
            {
                TempItem item = new TempItem();
                item.Id = int.Parse(node.Attributes["Id"].Value);
                item.Level = int.Parse(node.Attributes["Level"].Value);
                item.MainType = int.Parse(node.Attributes["MainType"].Value);
                item.Type = int.Parse(node.Attributes["Type"].Value);
                item.Odds = float.Parse(node.Attributes["Odds"].Value);
                // The image is saved without its "bg_" prefix.
                item.Image = "bg_" + node.Attributes["Image"].Value;
                item.IsShield = node.Attributes["IsShield"].Value == bool.TrueString;
                item.PositionNumber = int.Parse(node.Attributes["PositionNumber"].Value);
                item.ValueNumber = int.Parse(node.InnerText);
                list.Add(item);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("LuckWheelData is bad: " + e.Message);
            list.Clear();
        }
        return list;
    }

    public TempItem GetPrizeByfiveLevelId(int id)
    {
        foreach (TempItem item in GetComponent<ProductionBoutiques>().GetAssignLevelTempItem(PrizeLevel))
        {
            if (item.Id == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Draws one points prize, each weighted by its Odds.
    /// </summary>
    public TempItem TaskBoutiqueByOdds()
    {
        return LuckyWheelController.DrawByOdds(GetComponent<ProductionBoutiques>().GetAssignLevelTempItem(PrizeLevel));
    }

    public Texture LoadBoutiquePic(TempItem item)
    {
        return SceneTools.LoadResources("Texture/LuckWheel/" + item.Image) as Texture;
    }
}
