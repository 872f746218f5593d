// The hero select scene: the main camera that turns the hero stand, the hero select window, the
// object that answers the scene's buttons (EventHandle) and the panels its scripts look up.
using UnityEngine;
using VelteLix;

public static class SelectHeroScene
{
    public static void Build()
    {
        Scenes.GlobalData();

        GameObject mainCamera = Scenes.Node("Main Camera", null, typeof(Camera), typeof(RotateHero));
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 1, -6);

        Transform camera = Scenes.UIRoot();
        GameObject handle = Scenes.Node("EventHandle", camera, typeof(EventHandleFunction));

        GameObject view = Scenes.Prefab("SelectHeroView", camera);
        view.GetComponent<SelectHeroModule>().startShow = true;
        Message(view, "btnStart", handle, "StartClick");
        Message(view, "btnEndLess", handle, "GoEndLess");
        Message(view, "btnUnlock", handle, "UnLockClick");
        Message(view, "btnShop", handle, "ShopNewClick");
        Message(view, "btnGun", handle, "ShopNewClick");
        Message(view, "btnDuiHuanMa", handle, "DuiHuanMaClick");
        Message(view, "btnExclusiveGift", handle, "ExclusiveGiftClick");
        Message(view, "btnEgameMoreGame", handle, "EgameMoreGame");
        Message(view, "btnEgameAbout", handle, "EgameAbout");

        // The menu buttons around the hero stand.
        GameObject gift = Scenes.Button("GiftBack", camera, handle, "GiftBagClick");
        Scenes.Node("Texture", gift.transform, typeof(UITexture));
        Scenes.Button("btnDayGift", camera, handle, "DayGiftClick");
        Scenes.Button("btnAchievement", camera, handle, "AchieveClick");
        Scenes.Button("btnDailyTask", camera, handle, "dailyTaskClick");
        Scenes.Button("btnGiftTask", camera, handle, "giftTaskClick");
        Scenes.Button("btnSetting", camera, handle, "SettingPanelClick");
        Scenes.Button("btnRank", camera, handle, "RankClick");
        Scenes.Button("btnLuckyWheel", camera, handle, "SelectHeroWheelClick");
        Scenes.Button("btnBuyGold", camera, handle, "BuyMoneyClick");
        Scenes.Button("btnBuyDiamond", camera, handle, "BuyDFIClick");
        Scenes.Button("btnBack", camera, handle, "SelectHeroGoBack");

        // The unlock warning, hidden until a script shows it.
        GameObject warn = Scenes.Node("WarnPanel", camera, typeof(UIPanel), typeof(BoxCollider), typeof(WarnPanleCenter));
        warn.GetComponent<UIPanel>().enabled = false;
        warn.GetComponent<BoxCollider>().enabled = false;
        Scenes.Node("FunctionPanelParent", camera);
        // The money labels the sign-in windows (DailySignModule, LoginGiftManager) refresh by name.
        Scenes.Label("Money_NUM", camera);
        Scenes.Label("DFI_NUM", camera);

        // The stage that draws a hero into the gift windows.
        Scenes.HeroStage();
    }

    static void Message(GameObject view, string child, GameObject target, string functionName)
    {
        Scenes.Message(view.transform.Find(child).gameObject, target, functionName);
    }
}
