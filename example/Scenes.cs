// The scenes the game loads by name. Unity would build them from scene files; here each builder
// creates the scene's root objects with the game's real components and the named objects its
// scripts look up, and no more.
using System;
using UnityEngine;
using VelteLix;

public static class Scenes
{
    public const string First = "BeginScene";

    public static void RegisterAll()
    {
        EngineHost.RegisterScene("BeginScene", BeginScene);
        // Where the intro story and the back buttons go: the same start screen (the session's
        // objects are kept, so only the screen is built again).
        EngineHost.RegisterScene("MainMenu", BeginScene);
        EngineHost.RegisterScene("Loading", LoadingScene.Build);
        BattleScene.Register();
        EngineHost.RegisterScene("SelectHero", SelectHeroScene.Build);
        EngineHost.RegisterScene("SelectLevel", SelectLevelScene.Build);
        EngineHost.RegisterScene("Shop", ShopScene.Build);
        EngineHost.RegisterScene("ShopNew", ShopScene.Build);
        EngineHost.RegisterScene("LuckyWheel", LuckyWheelScene.Build);
    }

    /// <summary>A new object with the given components, under parent (a root when null).</summary>
    public static GameObject Node(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent;
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>An instance of a prefab under parent, named as the prefab.</summary>
    public static GameObject Prefab(string path, Transform parent)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
        go.name = path.Substring(path.LastIndexOf('/') + 1);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>The NGUI root and its camera, under which the game puts its windows.</summary>
    public static Transform UIRoot()
    {
        GameObject root = Node("UI Root", null);
        GameObject camera = Node("Camera", root.transform, typeof(Camera), typeof(UICamera));
        camera.layer = LayerMask.NameToLayer("NGUI");
        return camera.transform;
    }

    public static GameObject Label(string name, Transform parent)
    {
        return Node(name, parent, typeof(UILabel));
    }

    /// <summary>The camera that draws a hero into a window's texture, below the scene.</summary>
    public static void HeroStage()
    {
        Node("HeroRenderToTexture", null, typeof(Camera), typeof(HeroRenderToTexture)).transform.position = new Vector3(0, -100, 0);
    }

    /// <summary>The object that keeps the player's session across scenes.</summary>
    public static void GlobalData()
    {
        if (GameObject.Find("GlobalData") != null)
            return;
        Node("GlobalData", null, typeof(SoundFXController), typeof(GlobalPlayerInfo), typeof(HeroChangeGun));
        // The phone SDKs' agents, under the names the game finds them by; each one but the build's
        // pay channel turns itself off on Start.
        Node("IPayForUnlockAgent", null, typeof(IPayForUnlockAgent));
        Node("MobileMMPayAgent", null, typeof(MobileMMPayAgent));
        Node("MobileJDPayAgent", null, typeof(MobileJDPayAgent));
        Node("UnicomPayAgent", null, typeof(UnicomPayAgent));
        Node("Unicom3PayAgent", null, typeof(Unicom3PayAgent));
        Node("EgamePayAgent", null, typeof(EgamePayAgent));
        Node("Egame3PayAgent", null, typeof(Egame3PayAgent));
        Node("IMmAppPayAgent", null, typeof(MmSdkAgent));
        Node("XiaoMiSDK", null, typeof(XiaoMiPayAgent));
        Node("I91MobileAgent", null, typeof(NbSdkPayAgent));
        Node("IThreeSixZeroAgent", null, typeof(ThreeSixZeroAgent));
    }

    /// <summary>A button that calls functionName on target when clicked.</summary>
    public static GameObject Button(string name, Transform parent, GameObject target, string functionName)
    {
        GameObject button = Node(name, parent, typeof(UIButton), typeof(BoxCollider));
        Message(button, target, functionName);
        return button;
    }

    /// <summary>Makes a click on button call functionName on target (NGUI's UIButtonMessage).</summary>
    public static void Message(GameObject button, GameObject target, string functionName)
    {
        UIButtonMessage message = button.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = functionName;
    }

    /// <summary>The start screen: the start button, its panels and the global data.</summary>
    static void BeginScene()
    {
        GlobalData();
        Node("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Transform camera = UIRoot();
        GameObject menu = Prefab("MainMenuView", camera);
        menu.GetComponent<MainMenuModule>().startShow = true;

        Transform start = Node("StartSence", camera, typeof(StartSenceEventHandle)).transform;
        Label("Label", Node("Btn_SureM", start).transform);
        Label("lab_WarnStrMode", start);
        GameObject challenge = Node("ChellgeMode", start, typeof(UIPanel), typeof(BoxCollider));
        Button("Close", challenge.transform, start.gameObject, "CloseWuJinMoshi");
        Label("Tishi", challenge.transform);
        challenge.transform.localPosition = new Vector3(0f, 300f, -15f);
        challenge.GetComponent<UIPanel>().enabled = false;
        challenge.GetComponent<BoxCollider>().enabled = false;
        // The start screen's other buttons, each calling its handler on StartSence.
        Button("btnSetting", start, start.gameObject, "SettingButtonClick");
        Button("btnEndless", start, start.gameObject, "ShowTishi");
        Button("btnMutiGame", start, start.gameObject, "ClickMutiGame");
        GameObject loading = Node("Loading", start, typeof(UIPanel));
        Label("LabLoading", loading.transform);
        LoadingAnimation spinner = loading.AddComponent<LoadingAnimation>();
        spinner.bigTu = Node("bigTu", loading.transform, typeof(UISprite));
        spinner.samllTu = Node("samllTu", loading.transform, typeof(UISprite));
        spinner.enabled = false;
        loading.GetComponent<UIPanel>().enabled = false;
        SettingSenceWords words = Node("Panel", start).AddComponent<SettingSenceWords>();
        words.buttonGo = menu.transform.Find("ButtonGo").gameObject;
        words.btnThreeSixtyLogin = menu.transform.Find("btnThreeSixtyLogin").gameObject;
        words.btnYouKeLogin = menu.transform.Find("btnYouKeLogin").gameObject;
        Node("FunctionPanelParent", start);
    }
}
