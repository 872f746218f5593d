// The level select scene: the maps of each scene as buttons on the level scroll, the top bar with
// the player's money, and the objects that answer the scene's buttons (SelectLevelEventHandle,
// AllClickEvent) and that its scripts look up.
using UnityEngine;
using VelteLix;

public static class SelectLevelScene
{
    public static void Build()
    {
        Scenes.GlobalData();
        Transform camera = Scenes.UIRoot();

        SelectLevelEventHandle levelHandle = Scenes.Node("SelectLevelEventHandle", camera).AddComponent<SelectLevelEventHandle>();
        levelHandle.TuGold = (Texture)Resources.Load("Texture/Icon/bg_gold", typeof(Texture));
        levelHandle.TuDiamond = (Texture)Resources.Load("Texture/Icon/bg_diamond", typeof(Texture));
        GameObject handle = Scenes.Node("AllClickEvent", camera, typeof(EventHandleFunction));

        // The top bar; the money window and CommonTools find its labels as goldNum and diamondNum.
        LevelPanelManager top = Scenes.Node("LevelTop", camera).AddComponent<LevelPanelManager>();
        top.Money_NUM = Scenes.Label("goldNum", top.transform).GetComponent<UILabel>();
        top.DFI_NUM = Scenes.Label("diamondNum", top.transform).GetComponent<UILabel>();
        top.lev_NUM = Scenes.Label("lev_NUM", top.transform).GetComponent<UILabel>();
        Scenes.Button("btnBuyGold", top.transform, handle, "BuyMoneyClick");
        Scenes.Button("btnBuyDiamond", top.transform, handle, "BuyDFIClick");
        Scenes.Button("btnBack", camera, handle, "SelectLevelGoBack");
        Scenes.Button("btnShop", camera, handle, "selectLevelShopClick");
        Scenes.Button("btnLuckyWheel", camera, handle, "SelectLevelWheelClick");
        GameObject gift = Scenes.Button("GiftBack", camera, handle, "GiftBagClick");
        Scenes.Node("Texture", gift.transform, typeof(UITexture));

        // The level scroll: Scene_<scene id>/Box/Map_<index>, five maps in each of the two scenes.
        GameObject scroll = Scenes.Node("LevelScroll", camera, typeof(LevelClick));
        for (int scene = 1; scene <= 2; scene++)
        {
            Transform box = Scenes.Node("Box", Scenes.Node("Scene_" + scene, scroll.transform).transform).transform;
            for (int map = 1; map <= 5; map++)
                Scenes.Button("Map_" + map, box, scroll, "ChlidLevelClick");
        }

        // The old task panels, which the handlers still find by name.
        GameObject task = Scenes.Node("StringOnTask", camera, typeof(TaskStringAll));
        AllLevelTaskPanelhandler panels = task.AddComponent<AllLevelTaskPanelhandler>();
        panels.TuGold = levelHandle.TuGold;
        panels.TuDiamond = levelHandle.TuDiamond;
        Scenes.Node("LevelTaskPanel", camera);
        Scenes.Node("FunctionPanelParent", camera);

        // The stage that draws the hero with a recommended gun.
        Scenes.HeroStage();
    }
}
