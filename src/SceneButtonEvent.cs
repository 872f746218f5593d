/*
 * Handles button callbacks on the lucky wheel scene. Start caches components from the LuckWheel
 * and Wheel objects, so the handlers depend on it having run. Spinning and refreshing are blocked
 * once the daily wheel count reaches its maximum. Otherwise they are gated by CheckCurrorDFI
 * costs, and the money purchase panel opens when a check fails. The enabled flag of the Tu_GetLuck
 * texture serves as the improve-luck state and is read by several handlers, while IsSheild mirrors
 * it to choose the spin cost.
 */
using UnityEngine;

using System;
using VelteLix;


public class SceneButtonEvent : MonoBehaviour
{

    BoutiqueChecker checker;
    LuckyWheelController luckyWheel;
    BoutiqueSettlement settlement;
    BoutiqueStoreHouseManager houseManager;
    /// <summary>
    /// True while improve-luck is on, which raises the spin cost from 5 to 10 in PlayLuckGameStart.
    /// </summary>
    public bool IsSheild;

    // Use this for initialization
    void Start()
    {

        GameObject luckGo = GameObject.Find("LuckWheel");

        luckyWheel = GameObject.Find("Wheel").GetComponent<LuckyWheelController>();

        checker = luckGo.GetComponent<BoutiqueChecker>();

        settlement = luckGo.GetComponent<BoutiqueSettlement>();

        houseManager = luckGo.GetComponent<BoutiqueStoreHouseManager>();
        // The starting value comes from the store house manager, so the cost matches the saved
        // state on entry.
        IsSheild = houseManager.IsShiedState;
    }

    /// <summary>
    /// 更新转盘列表
    /// </summary>
    void UpdateLuckyWheelItem()
    {
        // Refuses once today's count reaches the daily maximum, replacing "#" in the message
        // script with that maximum.
        if (PlayerStoreData.Instance.LastDayLuckyWheelCount >= GameConstants.DailyLuckyWheelMaxCount)
        {
            String luaStr = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("MaxCount");
            luaStr = luaStr.Replace("#", "" + GameConstants.DailyLuckyWheelMaxCount);
            CommonFunction.pushMessage(luaStr, true, false, true);
            return;
        }

        bool getLuck = GameObject.Find("Tu_GetLuck").GetComponent<UITexture>().enabled;
        Debug.Log("UpdateBoutique" + getLuck);
        // A refresh costs 2; if the check fails, the purchase panel appears instead.
        if (checker.CheckCurrorDFI(2))
        {
            luckyWheel.UpdateBoutiqueList(getLuck);
        }
        else
        {
            CommonFunction.showMoneyPurchasePanel(true);
        }
    }

    /// <summary>
    /// 提升幸运功能实现
    /// </summary>
    /// <param name="btn"></param>
    void ImproveLuckyValue(GameObject btn)
    {
        bool getLuck = GameObject.Find("Tu_GetLuck").GetComponent<UITexture>().enabled;
        Debug.Log("getLuck" + getLuck);
        // Acts as a toggle. Turning luck on costs 5, and turning it off runs no check.
        if (!getLuck)
        {

            Debug.Log("getLuck ==false");
            // Luck cannot be turned on while FreeLotteryNumber is 1.
            if (settlement.settlement.FreeLotteryNumber == 1)
            {
                return;
            }
            else if (checker.CheckCurrorDFI(5))
            {
                ImproveLuck(true);
                IsSheild = true;
            }
            else
            {
                CommonFunction.showMoneyPurchasePanel(true);
            }
        }
        else
        {
            ImproveLuck(false);
            IsSheild = false;
        }
    }

    /// <summary>
    /// Sets the texture flag and the wheel state together but leaves IsSheild unchanged, so callers
    /// outside the toggle must update it themselves.
    /// </summary>
    public void ImproveLuck(bool changeState)
    {
        GameObject.Find("Tu_GetLuck").GetComponent<UITexture>().enabled = changeState;
        //停止掉转盘上的气泡
        luckyWheel.ImproveLuckState(changeState);
    }


    /// <summary>
    /// 从商店返回
    /// </summary>
    void GoBack()
    {
        // Sets both scene names before loading lastLevelName, which here is SelectHero.
        GlobalPlayerInfo.instance.nextLevelName = "MainMenu_ngui";
        GlobalPlayerInfo.instance.lastLevelName = "SelectHero";
        SceneTools.LoadLevelAsync(GlobalPlayerInfo.instance.lastLevelName);
    }


    /// <summary>
    /// 商店开始游戏
    /// </summary>
    void PlayLuckGameStart()
    {

        if (PlayerStoreData.Instance.LastDayLuckyWheelCount >= GameConstants.DailyLuckyWheelMaxCount)
        {
            String luaStr = StaticGameScripts.GetSceneScript("LuckWheel").GetScript("MaxCount");
            luaStr = luaStr.Replace("#", "" + GameConstants.DailyLuckyWheelMaxCount);
            CommonFunction.pushMessage(luaStr, true, false, true);
            return;
        }

        CommonFunction.gamePointHandle(GamePointState.CLICK_LUCKY_CHEEL_COUNT);
        // When FreeLotteryNumber is 1 the wheel spins with no cost check; otherwise the cost is 10
        // with shield and 5 without.
        if (settlement.settlement.FreeLotteryNumber != 1)
        {
            int cost = 0;
            if (IsSheild)
                cost = 10;
            else
                cost = 5;
            if (checker.CheckCurrorDFI(cost))
            {
                luckyWheel.WheelRotateStart();
                // Disables the play button's collider once the spin starts; nothing in this class
                // enables it again.
                PlayStartDontPressButton();
            }
            else
            {
                CommonFunction.showMoneyPurchasePanel(true);
            }
        }
        else
        {
            luckyWheel.WheelRotateStart();
            PlayStartDontPressButton();
        }
    }

    /// <summary>
    /// 关闭警告面板
    /// </summary>
    void CloseSettingPanel()
    {
        GameObject go = GameObject.Find("WarnPanel");
        go.GetComponent<UIPanel>().enabled = false;
        go.GetComponent<BoxCollider>().enabled = false;
        // Hides the warn panel by disabling it and moving it to y 1500, reversing
        // ShowWarnPlanelForPay.
        go.transform.localPosition = new Vector3(0, 1500, -300);
    }

    void UseAdditionalNum(GameObject btn)
    {
        luckyWheel.UseAdditionalNum();
        // Despawns the button's parent, so the offer cannot be used twice from the same panel.
        GamePool.despawn(btn.transform.parent.gameObject);
    }
    /// <summary>
    /// 禁止点击按钮
    /// </summary>
    public void PlayStartDontPressButton()
    {
        GameObject.Find("btnPlay").GetComponent<BoxCollider>().enabled = false;
    }


    /// <summary>
    /// 关闭商店的返回界面
    /// </summary>
    void CloseReturnPage()
    {
        GameObject.Find("bg_ReturnBack").GetComponent<BoutiqueReturnPagar>().ClosePanel();
    }


    void ShowWarnPlanelForPay()
    {
        GameObject go = GameObject.Find("WarnPanel");
        go.GetComponent<UIPanel>().enabled = true;
        go.GetComponent<BoxCollider>().enabled = true;
        go.transform.localPosition = new Vector3(0, 0, -300);
    }


    void BuyDFIClick()
    {

        // Shows the not-enough-diamond message, then hides the warn panel the same way
        // CloseSettingPanel does.
        NotEnoughDFIBorads(false, true);

        GameObject go = GameObject.Find("WarnPanel");
        go.GetComponent<UIPanel>().enabled = false;
        go.GetComponent<BoxCollider>().enabled = false;
        go.transform.localPosition = new Vector3(0, 1500, -300);
    }


    /// <summary>
    /// 弹出面板提示消耗不足（钻石 or 金币）
    /// </summary>
    /// <param name="NoGold"></param>
    /// <param name="NoDiamond"></param>
    public void NotEnoughDFIBorads(bool NoGold = false, bool NoDiamond = false)
    {

        GameObject token = GamePool.spawn("SelectHero/NotEnoughTokenPanel", true);
        token.transform.parent = GameObject.Find("Anchor").transform;
        token.transform.localPosition = new Vector3(0, 0, -400);
        token.transform.localScale = new Vector3(1, 1, 1);

        NotEnoughTokenPanel TokenPanel = token.GetComponent<NotEnoughTokenPanel>();
        TokenPanel.NotTokenStr.lineWidth = 330;
        TokenPanel.NotTokenStr.multiLine = true;
        // If both flags are true, the diamond text wins because it is assigned last. With neither
        // flag set, the label keeps whatever text the pooled panel already had.
        if (NoGold)
        {
            TokenPanel.NotTokenStr.text = StaticGameScripts.GetSceneScript("Shop").GetScript("NoGold");
        }
        if (NoDiamond)
        {
            TokenPanel.NotTokenStr.text = StaticGameScripts.GetSceneScript("Shop").GetScript("NoDiamond");
        }


    }
}
