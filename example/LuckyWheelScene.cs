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
        settlement.GoldNumStr = Label("GoldNumStr", head);
        settlement.DFINuMStr = Label("DFINuMStr", head);
        settlement.StarNumStr = Label("StarNumStr", head);
        settlement.StarExpNumStr = Label("StarExpNumStr", head);
        settlement.exp_body = Texture("exp_body", head);
        settlement.exp_head = Texture("exp_head", head);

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
        settlement.updateData = Label("updateData", update.transform);
        settlement.updateNeedIntegral = Label("updateNeedIntegral", update.transform);
        wheel.btnUpdate = update;
        GameObject improve = Scenes.Button("btnImproveLuck", luck, luckGo, "ImproveLuckyValue");
        Texture("Tu_GetLuck", improve.transform).enabled = false;
        settlement.ImproveLuckStr1 = Label("ImproveLuckStr1", improve.transform);
        settlement.ImproveLuckStr2 = Label("ImproveLuckStr2", improve.transform);
        settlement.ImproveLuckStr3 = Label("ImproveLuckStr3", improve.transform);
        settlement.ImproveLuckDFINumStr = Label("ImproveLuckDFINumStr", improve.transform);
        GameObject back = Scenes.Button("btnBack", luck, luckGo, "GoBack");
        wheel.otherButtons = new GameObject[] { update, improve, back };

        // The points task: points so far and the prize they buy.
        Transform task = Scenes.Node("JiFen", luck).transform;
        settlement.HasBoutiqueStr = Label("HasBoutiqueStr", task);
        settlement.jifenStart = Label("jifenStart", task);
        settlement.jifenNum = Label("jifenNum", task);
        settlement.jifenLast = Label("jifenLast", task);
        settlement.hasBeenIntegral = Label("hasBeenIntegral", task);
        settlement.jifenShow = Texture("jifenShow", task);
        settlement.mysteriousGiftBag = Texture("mysteriousGiftBag", task);
        settlement.BoutiqueByJiFen = Texture("BoutiqueByJiFen", task);
        settlement.BoutiqueByJiFenCount = Label("BoutiqueByJiFenCount", task);
        settlement.additionaStr = Label("additionaStr", task);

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

    static UILabel Label(string name, Transform parent)
    {
        return Scenes.Label(name, parent).GetComponent<UILabel>();
    }

    static UITexture Texture(string name, Transform parent)
    {
        return Scenes.Node(name, parent, typeof(UITexture)).GetComponent<UITexture>();
    }
}
