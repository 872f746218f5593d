using System.Xml;
using UnityEngine;
using VelteLix;

/// <summary>
/// The lucky wheel's prize store: the points prizes (TurnTable level 5), their pictures, and the
/// shield state of the wheel list saved by ProductionBoutiques.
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
        get
        {
            if (!GetComponent<BoutiqueChecker>().IsHasSaveList())
            {
                return false;
            }
            string content = CommonFunction.ReadFile(GetComponent<ProductionBoutiques>().FliePath);
            if (content == string.Empty)
            {
                return false;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(content);
            }
            catch (XmlException)
            {
                return false;
            }
            foreach (XmlNode node in xmlDoc.SelectNodes("//TempDatas/TempItem"))
            {
                XmlAttribute shield = node.Attributes["IsShield"];
                if (shield != null && shield.Value == bool.TrueString)
                {
                    return true;
                }
            }
            return false;
        }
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
