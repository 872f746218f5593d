// The shop ("Shop" from level select, "ShopNew" from hero select): the shop window OutPanel with
// its tabs, money and level labels, bag and skill slots and notices (ShopNGUI, whose buttons reach
// it through ShopFunctionBtnClick), and the card list ScollViewShop (ShopItemPanelCenter) that
// fills its grid with cards from the prefab Shop/ShopTaskItem.
using UnityEngine;
using VelteLix;

public static class ShopScene
{
    public static void Build()
    {
        Scenes.GlobalData();
        Transform camera = Scenes.UIRoot();

        GameObject outPanel = Scenes.Node("OutPanel", camera, typeof(UIPanel), typeof(ShopFunctionBtnClick));
        Transform panel = outPanel.transform;
        ShopNGUI shop = outPanel.AddComponent<ShopNGUI>();

        shop.PlayerContainer = Scenes.Node("PlayerContainer", panel);
        shop.Player_panel = Scenes.Node("Player_panel", panel, typeof(UIPanel)).GetComponent<UIPanel>();
        shop.left_down_label = Scenes.Label("left_down_label", panel).GetComponent<UILabel>();
        shop.leftUp = Sprite("leftUp", panel);

        shop.ButtonWeapon = Button("ButtonWeapon", panel, outPanel, "checkGunBut");
        shop.ButtonSkill = Button("ButtonSkill", panel, outPanel, "checkSkillBut");
        shop.ButtonPackage = Button("ButtonPackage", panel, outPanel, "checkBagBut");
        shop.ButtonInnate = Button("ButtonInnate", panel, outPanel, "checkPowerBut");
        shop.check_gun_bg = Sprite("check_gun_bg", panel);
        shop.check_bag_bg = Sprite("check_bag_bg", panel);
        shop.check_power_bg = Sprite("check_power_bg", panel);
        shop.FastLevelUp = Button("FastLevelUp", panel, outPanel, "clickFastLevelUp");
        shop.goBack = Button("goBack", panel, outPanel, "clickBack");
        // The top-up buttons have no handler in the shop's scripts.
        shop.buyMoney = Button("buyMoney", panel, null, null);
        shop.buyDFI = Button("buyDFI", panel, null, null);

        shop.Money_NUM = Scenes.Label("Money_NUM", panel).GetComponent<UILabel>();
        shop.DFI_NUM = Scenes.Label("DFI_NUM", panel).GetComponent<UILabel>();
        shop.lev_NUM = Scenes.Label("lev_NUM", panel).GetComponent<UILabel>();
        shop.lev_NUM_2 = Scenes.Label("lev_NUM_2", panel).GetComponent<UILabel>();
        shop.exp_body = Scenes.Node("exp_body", panel, typeof(UITexture)).GetComponent<UITexture>();

        // The three bag slots, each with its unload button.
        Transform bag = Scenes.Node("bag_panel", panel, typeof(UIPanel)).transform;
        shop.bag_panel = bag.GetComponent<UIPanel>();
        shop.bag_1_pic = Sprite("bag_1_pic", bag);
        shop.bag_1_unload = Button("bag_1_unload", bag, outPanel, "UnloadItemOne");
        shop.bag_2_pic = Sprite("bag_2_pic", bag);
        shop.bag_2_unload = Button("bag_2_unload", bag, outPanel, "UnloadItemTwo");
        shop.bag_3_pic = Sprite("bag_3_pic", bag);
        shop.bag_3_unload = Button("bag_3_unload", bag, outPanel, "UnloadItemThree");

        // The five skill slots of the selected hero.
        Transform skills = Scenes.Node("skill_panel", panel, typeof(UIPanel)).transform;
        shop.skill_panel = skills.GetComponent<UIPanel>();
        shop.skill_pic = new System.Collections.Generic.List<UISprite>();
        for (int i = 1; i <= 5; i++)
            shop.skill_pic.Add(Sprite("skill_pic_" + i, skills));

        // The notices: not enough diamonds to level up fast, and a level too low for a card.
        GameObject enough = Scenes.Node("enoughPanel", panel, typeof(UIPanel));
        Button("Close", enough.transform, outPanel, "clickEnoughBack");
        enough.SetActive(false);
        shop.enoughPanel = enough.GetComponent<UIPanel>();
        GameObject levelEnough = Scenes.Node("levelEnoughPanel", panel, typeof(UIPanel));
        Button("Close", levelEnough.transform, outPanel, "clickLevelEnoughBack");
        levelEnough.SetActive(false);
        shop.levelEnoughPanel = levelEnough.GetComponent<UIPanel>();

        // The card list: a clipped scroll view whose grid the cards go into.
        GameObject list = Scenes.Node("ScollViewShop", camera, typeof(UIPanel), typeof(UIScrollView));
        ShopItemPanelCenter center = list.AddComponent<ShopItemPanelCenter>();
        center.scrollViewShop = list.GetComponent<UIPanel>();
        center.ShopUiGrid = Scenes.Node("ShopUiGrid", list.transform);
        center.ShopTaskItemPre = (GameObject)Resources.Load("Shop/ShopTaskItem");
        shop.shoptask = center;

        // The stage that draws the hero holding the described gun.
        Scenes.HeroStage();
    }

    static UISprite Sprite(string name, Transform parent)
    {
        return Scenes.Node(name, parent, typeof(UISprite)).GetComponent<UISprite>();
    }

    /// <summary>A button that calls functionName on target when clicked (no call when target is null).</summary>
    static UIButton Button(string name, Transform parent, GameObject target, string functionName)
    {
        GameObject button = Scenes.Node(name, parent, typeof(UIButton), typeof(BoxCollider));
        if (target != null)
            Scenes.Message(button, target, functionName);
        return button.GetComponent<UIButton>();
    }
}
