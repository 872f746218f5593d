using UnityEngine;
using VelteLix;

/// <summary>
/// Sits on the select screen's WarnPanel. It starts the unlock of a hero and tells when the
/// network is missing.
/// </summary>
public class WarnPanleCenter : MonoBehaviour
{
    /// <summary>
    /// Unlocks hero heroId for its unlock price, in gold from 5000 up and in diamonds below. With
    /// too little money the purchase of money opens first and the unlock follows its success.
    /// </summary>
    public void GetHeroModelByPay(int heroId)
    {
        if (heroId < 1 || heroId > PlayerStoreData.Instance.charData.Length)
        {
            return;
        }
        // buyHeroCallBack reads the pending hero from here, also after a purchase of money.
        GameData.currentUnlockHeroId = heroId;
        int unlockMoney = PlayerStoreData.Instance.charData[heroId - 1].unlockMoney;
        bool useGold = unlockMoney >= 5000;
        bool enough = useGold ? PlayerStoreData.Instance.Gold >= unlockMoney : PlayerStoreData.Instance.Diamond >= unlockMoney;
        if (enough)
        {
            GameData.eventHandleFunction.buyHeroCallBack();
        }
        else
        {
            GameData.buyTypeGlobal = BuyType.SelectHeroBuyMoney;
            CommonFunction.buyMoney(!useGold);
        }
    }

    /// <summary>
    /// Tells the player that this needs the network.
    /// </summary>
    public void tiSHiPanel()
    {
        CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("NoNetTiShi"), true, false, true);
        CommonFunction.GoWorkRotateHero();
    }
}
