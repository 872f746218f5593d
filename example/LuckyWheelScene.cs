// The lucky wheel ("LuckyWheel", from hero select or level select): the object LuckWheel with the
// prize store and the draw's bookkeeping (BoutiqueSettlement, BoutiqueChecker, ProductionBoutiques,
// BoutiqueStoreHouseManager) and the scene's button handler (SceneButtonEvent), the Wheel with its
// eight prize cells (LuckyWheelController), the head bar with money and level, the pay warning, and
// the slot machine window (SlotMachineMonoView) that opens over the wheel.
using UnityEngine;
using VelteLix;

public static class LuckyWheelScene
{
    public static void Build()
    {
        Scenes.GlobalData();
        Transform camera = Scenes.UIRoot();
        Scenes.Node("Anchor", camera);

        // Money, level and experience of the player.
        Transform head = Scenes.Node("HeadInfoPanel", camera, typeof(UIPanel)).transform;

        GameObject luckGo = Scenes.Node("LuckWheel", camera, typeof(UIPanel), typeof(ProductionBoutiques),
            typeof(BoutiqueChecker), typeof(BoutiqueStoreHouseManager), typeof(SceneButtonEvent));
        Transform luck = luckGo.transform;
        BoutiqueSettlement settlement = luckGo.AddComponent<BoutiqueSettlement>();
        Fields<UILabel>(settlement, head, "GoldNumStr", "DFINuMStr", "StarNumStr", "StarExpNumStr");
        Fields<UITexture>(settlement, head, "exp_body", "exp_head");

        // The wheel: eight cells, each with its prize picture, count and shield.
        GameObject wheelGo = Scenes.Node("Wheel", luck);
        LuckyWheelController wheel = wheelGo.AddComponent<LuckyWheelController>();
        int cells = wheel.cellLevels.Length;
        wheel.cellTextures = new UITexture[cells];
        wheel.cellLabels = new UILabel[cells];
        wheel.cellShields = new GameObject[cells];
        for (int i = 0; i < cells; i++)
        {
            Transform cell = Scenes.Node("Cell" + (i + 1), wheelGo.transform).transform;
            wheel.cellTextures[i] = Texture("Texture", cell);
            wheel.cellLabels[i] = Label("Label", cell);
            wheel.cellShields[i] = Scenes.Node("Shield", cell);
        }
        wheel.luckBubbles = Scenes.Node("luckBubbles", wheelGo.transform);

        // The buttons, answered by SceneButtonEvent on LuckWheel.
        GameObject play = Scenes.Button("btnPlay", luck, luckGo, "PlayLuckGameStart");
        settlement.btnStart = Label("btnStart", play.transform);
        wheel.CoujiangPayNum = Scenes.Node("CoujiangPayNum", luck);
        wheel.LabGiveMeLucky = Scenes.Node("LabGiveMeLucky", luck);
        GameObject update = Scenes.Button("btnUpdate", luck, luckGo, "UpdateLuckyWheelItem");
        Scenes.Node("Background", update.transform, typeof(UISprite));
        Fields<UILabel>(settlement, update.transform, "updateData", "updateNeedIntegral");
        wheel.btnUpdate = update;
        GameObject improve = Scenes.Button("btnImproveLuck", luck, luckGo, "ImproveLuckyValue");
        Texture("Tu_GetLuck", improve.transform).enabled = false;
        Fields<UILabel>(settlement, improve.transform, "ImproveLuckStr1", "ImproveLuckStr2", "ImproveLuckStr3", "ImproveLuckDFINumStr");
        GameObject back = Scenes.Button("btnBack", luck, luckGo, "GoBack");
        wheel.otherButtons = new GameObject[] { update, improve, back };

        // The points task: points so far and the prize they buy.
        Transform task = Scenes.Node("JiFen", luck).transform;
        Fields<UILabel>(settlement, task, "HasBoutiqueStr", "jifenStart", "jifenNum", "jifenLast", "hasBeenIntegral",
            "BoutiqueByJiFenCount", "additionaStr");
        Fields<UITexture>(settlement, task, "jifenShow", "mysteriousGiftBag", "BoutiqueByJiFen");

        // The box showing the prize just won.
        Transform won = Scenes.Node("GetItem", luck).transform;
        LuckGetItem box = new LuckGetItem();
        box.rootGo = won.gameObject;
        box.NumLabel = Label("NumLabel", won);
        box.boutiqueTexture = Texture("boutiqueTexture", won);
        box.boutibackTexture = Texture("boutibackTexture", won);
        settlement.luckGetItemList = new LuckGetItem[] { box };

        // The warning that diamonds are short, kept off screen until shown.
        GameObject warn = Scenes.Node("WarnPanel", camera, typeof(UIPanel), typeof(BoxCollider));
        warn.GetComponent<UIPanel>().enabled = false;
        warn.GetComponent<BoxCollider>().enabled = false;
        warn.transform.localPosition = new Vector3(0, 1500, -300);
        settlement.WarnBorad = warn;
        settlement.tishiWord = Label("tishiWord", warn.transform);
        settlement.BtnQueDing = Label("Label", Scenes.Button("BtnQueDing", warn.transform, luckGo, "BuyDFIClick").transform);
        settlement.BtnGuanBi = Label("Label", Scenes.Button("BtnGuanBi", warn.transform, luckGo, "CloseSettingPanel").transform);

        settlement.FunctionPanelParent = Scenes.Node("FunctionPanelParent", camera);

        // The slot machine window, open over the wheel when the scene starts; its close button
        // uncovers the wheel.
        Scenes.Prefab("SlotMachineMonoView", camera).GetComponent<SlotMachineMonoModule>().startShow = true;
    }

    /// <summary>For each name, a child of parent of that name with a T, put in the settlement's field of that name.</summary>
    static void Fields<T>(BoutiqueSettlement settlement, Transform parent, params string[] names) where T : Component
    {
        foreach (string name in names)
            typeof(BoutiqueSettlement).GetField(name).SetValue(settlement, Scenes.Node(name, parent, typeof(T)).GetComponent<T>());
    }

    static UILabel Label(string name, Transform parent)
    {
        return Scenes.Label(name, parent).GetComponent<UILabel>();
    }

    static UITexture Texture(string name, Transform parent)
    {
        return Scenes.Node(name, parent, typeof(UITexture)).GetComponent<UITexture>();
    }
}
