/*
 * Handles button callbacks for a set of pop-up panels: help and about text, token purchases,
 * sign-in and login gifts, the first-recharge gift, achievements and unlocking endless mode. Start
 * registers the instance in GameData.allFunctionBtnClick, and the handlers reach other systems
 * through GameData fields, PlayerStoreData.Instance and objects looked up by name. Each close
 * handler despawns the clicked button's parent or grandparent through GamePool, so it depends on
 * where the button sits in the panel prefab. Several handlers also re-enable hero rotation through
 * one of the two GoWorkRotateHero overloads, which act only in the SelectHero scene.
 */
using UnityEngine;
using VelteLix;
using System;

public class AllFunctionBtnClick : MonoBehaviour {
    /// <summary>
    /// Filled by ClickBuyTokenItem on every click from the object named BuyTokenPrefab.
    /// </summary>
    ShowBuyTokenPanel itemAllInfo;
    public GameObject TokenView;
    public UILabel loginStr;
    public GameObject starStar;
    public GameObject EveryDayGain;

    //首充礼包页
    public GameObject FirstChongZhiPanel;

    //帮助按钮
    public GameObject btnHelpButton;
    public GameObject btnGoAboutButton;
    public GameObject AboutUsPanel;

    /// <summary>
    /// Button passed to diamondUnlockEndless, kept so that diamondUnlockEndlessCallBack, which is
    /// public and can run again later, still knows which panel to close.
    /// </summary>
    GameObject btn;

    /// <summary>
    /// Registers this instance first so other scripts can reach it through GameData; the sign title
    /// is only filled when the parent is the cloned MasterSignPanel_0 prefab.
    /// </summary>
    void Start() {
        GameData.allFunctionBtnClick = this;
        if (this.transform.parent.gameObject.name == "MasterSignPanel_0(Clone)") {
            loginStr.text = StaticGameScripts.GetSceneScript("SignPanel").GetScript("SignPanelTitle");
        }

        // Starts in the same state GoAboutClick leaves: the help button shows and the button back
        // to the about page is hidden.
        if (null != btnGoAboutButton) {
            GameObjectUtil.hide(btnGoAboutButton);
        }

        if (null != btnHelpButton) {
            GameObjectUtil.show(btnHelpButton);
        }
    }

    /// <summary>
    /// Shows the help text and swaps the button pair so the about button is the one offered next;
    /// the null checks allow panels that lack either button.
    /// </summary>
    void HelpClick() {
        if (null!= btnGoAboutButton) {
            GameObjectUtil.show(btnGoAboutButton);
        }
        if (null!= btnHelpButton) {
            GameObjectUtil.hide(btnHelpButton);
        }
        AboutClickFunctionEvent("help");
    }

    /// <summary>
    /// Mirror of HelpClick: shows the about text and offers the help button again.
    /// </summary>
    void GoAboutClick() {
        if (null!=btnGoAboutButton) {
            GameObjectUtil.hide(btnGoAboutButton);
        }
        if (null!=btnHelpButton) {
            GameObjectUtil.show(btnHelpButton);
        }
        AboutClickFunctionEvent("about");
    }
    /// <summary>
    /// 帮助和关于我们按钮事件
    /// </summary>
    /// <param name="kind">Kind.</param>
    public void AboutClickFunctionEvent(string kind) {
        // Builds the panel text by concatenation; a kind other than "about" or "help" changes
        // nothing. The help headings use bracketed colour tags closed by [-].
        string contents = string.Empty;
        if (kind == "about") {
            contents += "       本游戏的版权归样例科技有限公司所有，";
            contents += "游戏中的文字、图片等内容均为游戏版权所有者的";
            contents += "个人态度或立场，范例公司对此不承担任何法律责任。\n\n";
            contents += "游戏名称：盟军敢死队3D\n";
            contents += "游戏类型：动作射击\n";
            contents += "游戏版本：V1.8.8\n";
            contents += "公司名称：样例科技有限公司\n";
            contents += "客服电话：000-00000000\n";
            contents += "客服邮箱：kefu@sample-games.example";
            ShowAboutUsPanel("AbutouUS", "关于我们", contents, "免责声明");
        } else if (kind == "help") {
            contents += "[e5ec32]操作方式：[-]\n";
            contents += "左边的摇杆负责角色移动\n";
            contents += "右边的摇杆负责角色射击\n\n\n";

            contents += "[e5ec32]射击方式调整：[-]\n";
            contents += "战斗前勾上<自动瞄准>按钮可以实现自动射击，相反勾掉变成非自动射击需要用户自主选择攻击对象。\n\n";

            contents += "[e5ec32]无尽模式：[-]\n";
            contents += "想体验一直击杀僵尸的快感么，进入无尽模式没有错，这里有数不尽的僵尸，还可以在排行榜上显示你的大名。\n\n";
            ShowAboutUsPanel("Help", "帮助", contents, string.Empty);
        }
    }

    /// <summary>
    /// 显示帮助或者关于我们
    /// </summary>
    /// <param name="str">String.</param>
    void ShowAboutUsPanel(string str, string title, string content, string contentTitle) {
        // 帮助 AboutUsStr_Title
        UILabel[] about = AboutUsPanel.GetComponentsInChildren<UILabel>();
        // Matches child labels by object name and leaves labels with other names alone; because
        // GetComponentsInChildren is called without includeInactive, labels under inactive objects
        // are not reached.
        for (int i = 0; i < about.Length; i++) {
            if (about[i].name.Equals("AboutUsStr_Title")) {
                about[i].text = title;
            } else if (about[i].name.Equals("Contents")) {
                about[i].text = content;
            } else if (about[i].name.Equals("ContentsTitle")) {
                about[i].text = contentTitle;
            }
        }
    }

    /// <summary>
    /// 左边点击的方法(关，btn按钮)
    /// </summary>
    public void BuyTokenClickLift() {
    }

    /// <summary>
    /// 右边点击的方法(开，btn按钮)
    /// </summary>
    void BuyTokenClickRight() {
    }

    /// <summary>
    /// The purchase panel is looked up by name on each click. The Id comes from TokenItemAllInfo on
    /// the button's parent: Ids up to 4 buy diamonds at index Id-1 (Id 3 gives
    /// AttemptBuyDiamond(2)); larger Ids buy gold at index Id-5 (Id 6 gives index 1), but only when
    /// the player's diamonds cover GetGoldNumById for that index, and otherwise BuyTokenClickRight
    /// is called.
    /// </summary>
    void ClickBuyTokenItem(GameObject obj) {
        itemAllInfo = GameObject.Find("BuyTokenPrefab").GetComponent<ShowBuyTokenPanel>();

        // Id  钻石  0 1 2 3       金币  4 5 6 7
        int itemId = obj.transform.parent.gameObject.GetComponent<TokenItemAllInfo>().Id;
        if ((itemId - 1) <= 3) {
            itemAllInfo.AttemptBuyDiamond(itemId - 1);
        } else {
            int itemPrice = itemAllInfo.GetGoldNumById(itemId - 5);
            if (PlayerStoreData.Instance.Diamond >= itemPrice) {
                itemAllInfo.AttemptBuyGold(itemId - 5, itemPrice);
            } else {
                BuyTokenClickRight();
            }
        }
    }

    /// <summary>
    /// 关闭购买界面
    /// </summary>
    /// <param name="obj">Object.</param>
    void ClickClosePanel(GameObject obj) {
        // Hero rotation is restored in every scene but LuckyWheel, though GoWorkRotateHero itself
        // only acts in SelectHero.
        if (Application.loadedLevelName != "LuckyWheel") {
            GoWorkRotateHero();
        }

        // The level-select handler hears about the close only if an object named eventHandle
        // exists.
        GameObject hand = GameObject.Find("eventHandle");
        if (hand != null) {
            hand.GetComponent<SelectLevelEventHandle>().HasBuyOrClosePanel();
        }

        // The button sits two levels below the panel root, so the grandparent is what returns to
        // the pool.
        GamePool.despawn(obj.transform.parent.parent.gameObject);

    }

    /// <summary>
    /// 关闭签到界面
    /// </summary>
    /// <param name="close">Close.</param>
    void CloseSignPanel(GameObject close) {
        // Uses both rotation overloads: this one through GameData.eventHandleFunction, and the
        // call after the first-close block through the main camera's RotateHero.
        GoWorkRotateHero(true);
        Debug.Log("CloseSignPanel");
        CommonFunction.HideRenderTextureRole();
        // The first close of the login gift is recorded once: the flag is set, saved and reported
        // as a game point, so later closes skip this block.
        if (!PlayerStoreData.Instance.isFirstLoginGiftClose) {
            PlayerStoreData.Instance.isFirstLoginGiftClose = true;
            PlayerStoreData.Instance.SaveData();
            CommonFunction.gamePointHandle(GamePointState.IS_FIRSHT_LOGINGIFTCLOSE);
        }
        GoWorkRotateHero();
        // Unlike commonClosePanel, the sign panel is the button's direct parent.
        GamePool.despawn(close.transform.parent.gameObject);
        PlayerStoreData.Instance.SaveData();

        // AfterCloseStart runs only when the login gift manager is showing its "Gift" view and the
        // level-select handler is registered in GameData.
        bool showChongZhi = false;
        if (GameData.loginGiftManager != null && GameData.loginGiftManager.ShowType == "Gift") {
            showChongZhi = true;
        }

        SelectLevelEventHandle select = GameData.seHandle;
        if (select != null && showChongZhi) {
            select.AfterCloseStart();
        }
    }

    /// <summary>
    /// Shares the first-close bookkeeping with CloseSignPanel, but then calls
    /// SelectHeroModule.instance.yanChiShowChongZhiFanLiPanel and removes the button's grandparent;
    /// SelectHeroModule.instance must exist at that point.
    /// </summary>
    void commonClosePanel(GameObject close) {
        GoWorkRotateHero();
        Debug.Log("CloseSignPanel:" + close.transform.parent.gameObject.name);
        CommonFunction.HideRenderTextureRole();
        if (!PlayerStoreData.Instance.isFirstLoginGiftClose) {
            PlayerStoreData.Instance.isFirstLoginGiftClose = true;
            PlayerStoreData.Instance.SaveData();
            CommonFunction.gamePointHandle(GamePointState.IS_FIRSHT_LOGINGIFTCLOSE);
        }

        PlayerStoreData.Instance.SaveData();
        SelectHeroModule.instance.yanChiShowChongZhiFanLiPanel();

        GamePool.despawn(close.transform.parent.parent.gameObject);
    }

    /// <summary>
    /// Acts only in SelectHero and only once GameData.eventHandleFunction has been set; elsewhere
    /// the call does nothing.
    /// </summary>
    void GoWorkRotateHero(bool isRotate) {
        if (Application.loadedLevelName=="SelectHero" && GameData.eventHandleFunction!= null) {
            GameData.eventHandleFunction.SetActiveRotate(isRotate);
        }
    }

    /// <summary>
    /// 点击登录界面
    /// </summary>
    /// <param name="close">Close.</param>
    public void LoginClick(GameObject close) {
        // Shows the daily gain object, then on the LoginGiftManager of the child named
        // EveryDayGain_old under the button's grandparent hides the gift list and shows the daily
        // view; the lookup expects that child to exist.
        EveryDayGain.SetActive(true);
        GameObject obj = close.transform.parent.gameObject;

        GameObject pane = GameObjectUtil.findChild(obj.transform.parent.gameObject, "EveryDayGain_old");

        LoginGiftManager login = pane.GetComponent<LoginGiftManager>();
        GameObjectUtil.hide(login.itemGift.gameObject);
        GameObjectUtil.show(login.everyDay.gameObject);
    }

    /// <summary>
    /// 首充礼包点击
    /// </summary>
    void FirstChongZhi() {
        // Replaces the sign panel with a pooled first-recharge panel. Local position and scale are
        // set after parenting because assigning transform.parent keeps the world transform, which
        // would otherwise leave arbitrary local values.
        GamePool.despawn(GameObject.Find("MasterSignPanel"));
        GameObject obj = GamePool.spawn("FunctionPanel/FirstChongZhiPanel", true);
        obj.name = "FirstChongZhiPanel";
        obj.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        obj.transform.localPosition = new Vector3(0, 0, -1500);
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Swaps the visible page within this panel instead of spawning a new one.
    /// </summary>
    void FirstChouzhiOld() {
        EveryDayGain.SetActive(false);
        FirstChongZhiPanel.SetActive(true);
    }

    /// <summary>
    /// 点击领取按钮购买首充礼包购买
    /// </summary>
    /// <param name="btn">Button.</param>
    void AwardFirstGiftBag(GameObject btn) {
        // Once the first charge has been made the button collects the gift through
        // FirstChong_old's panel; before that it starts the purchase through the EventHandle
        // object.
        if (PlayerStoreData.Instance.HasFirstCharge) {
            GameObject.Find("FirstChong_old").GetComponent<FirstChongZhiPanel>().GetAllChongZhiItem();
        } else {
            GameObject.Find("EventHandle").GetComponent<EventHandleFunction>().BuyDFIClick();
        }
    }

    /// <summary>
    /// 首充礼包点击
    /// </summary>
    void ChongZhiClick(GameObject btn) {
        Debug.Log("充值1");
        // The purchase handler sits on AllClickEvent in SelectLevel and on EventHandle in other
        // scenes. After the first charge the button only hides itself.
        if (!PlayerStoreData.Instance.HasFirstCharge) {
            if (Application.loadedLevelName != "SelectLevel") {
                GameObject.Find("EventHandle").GetComponent<EventHandleFunction>().BuyDFIClick();
            } else {
                GameObject.Find("AllClickEvent").GetComponent<EventHandleFunction>().BuyDFIClick();
            }

        } else {
            btn.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭首充礼包界面
    /// </summary>
    /// <param name="obj">Object.</param>
    public void CloseFirstPanel(GameObject obj) {
        // Removes the panel two levels above the button, with no rotation or save step.
        GamePool.despawn(obj.transform.parent.parent.gameObject);

    }

    /// <summary>
    /// 关闭成就界面
    /// </summary>
    /// <param name="btn">Button.</param>
    void AchievementClosePanel(GameObject btn) {
        // Saves after the panel is removed, and calls AfterCloseStart only when both the
        // level-select handler and the gift task panel are registered in GameData.
        GoWorkRotateHero();
        GamePool.despawn(btn.transform.parent.parent.gameObject);
        PlayerStoreData.Instance.SaveData();
        SelectLevelEventHandle select = GameData.seHandle;
        if (select != null && GameData.giftTaskPanelCenter != null) {
            select.AfterCloseStart();
        }
    }

    /// <summary>
    /// 钻石开启无尽模式
    /// </summary>
    /// <param name="button">Button.</param>
    void diamondUnlockEndless(GameObject button) {
        // The button is stored before the attempt so the callback can close its parent on success.
        btn = button;
        diamondUnlockEndlessCallBack();
    }

    public void diamondUnlockEndlessCallBack() {
        // Short of diamonds: sets GameData.buyTypeGlobal and opens the money purchase panel; no
        // diamonds are spent and nothing is unlocked.
        if (PlayerStoreData.Instance.Diamond < GameData.unlockEndlessDiamond) {
            GameData.buyTypeGlobal = BuyType.UnlockEndlessDiamond;
            CommonFunction.showMoneyPurchasePanel(true);
        } else {
            // Otherwise pays and unlocks: with 80 diamonds and a price of 50, 30 remain and
            // EndlessHasUnlock is saved as true. The panel is closed only when a button was
            // stored.
            PlayerStoreData.Instance.Diamond -= GameData.unlockEndlessDiamond;
            PlayerStoreData.Instance.EndlessHasUnlock = true;
            PlayerStoreData.Instance.SaveData();
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("SelectLevel").GetScript("UnlockEndlessGameMode"),true);
            if (btn != null) {
                GoWorkRotateHero();
                GamePool.despawn(btn.transform.parent.gameObject);
            }
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="btn">Button.</param>
    void EndlessLimitClosePanel(GameObject btn) {
        // Closes the button's direct parent.
        GoWorkRotateHero();
        GamePool.despawn(btn.transform.parent.gameObject);
    }

    void AboutUsClosePanel(GameObject btn) {
        // Turns rotation on in any scene where GameData.eventHandleFunction is set, unlike
        // GoWorkRotateHero(bool), which also checks for SelectHero.
        if (GameData.eventHandleFunction != null) {
            Debug.Log("SetActiveRotate true");
            GameData.eventHandleFunction.SetActiveRotate(true);
        }
        GamePool.despawn(btn.transform.parent.parent.gameObject);

    }

    /// <summary>
    /// Needs Camera.main to carry a RotateHero component when SelectHero is loaded; in other scenes
    /// it does nothing.
    /// </summary>
    void GoWorkRotateHero() {
        if (Application.loadedLevelName == "SelectHero") {
            Camera.main.gameObject.GetComponent<RotateHero>().enabled = true;
        }
    }

    /// <summary>
    /// Page buttons forward to GameData.achievePanelCenter, which must be set before they are
    /// clicked.
    /// </summary>
    void achievePrePage() {
        GameData.achievePanelCenter.prePageButtonClick();
    }

    void achieveNextPage() {
        GameData.achievePanelCenter.nextPageButtonClick();
    }

}
