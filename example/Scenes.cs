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

    /// <summary>The object that keeps the player's session across scenes.</summary>
    public static void GlobalData()
    {
        if (GameObject.Find("GlobalData") != null)
            return;
        Node("GlobalData", null, typeof(SoundFXController), typeof(GlobalPlayerInfo));
    }

    /// <summary>The start screen: the start button, its panels and the global data.</summary>
    static void BeginScene()
    {
        GlobalData();
        Transform camera = UIRoot();
        GameObject menu = Prefab("MainMenuView", camera);
        menu.GetComponent<MainMenuModule>().startShow = true;

        Transform start = Node("StartSence", camera, typeof(StartSenceEventHandle)).transform;
        Label("Label", Node("Btn_SureM", start).transform);
        Label("lab_WarnStrMode", start);
        GameObject challenge = Node("ChellgeMode", start, typeof(UIPanel), typeof(BoxCollider));
        Node("Close", challenge.transform);
        Label("Tishi", challenge.transform);
        GameObject loading = Node("Loading", start, typeof(UIPanel));
        Label("LabLoading", loading.transform);
        loading.AddComponent<LoadingAnimation>().enabled = false;
        SettingSenceWords words = Node("Panel", start).AddComponent<SettingSenceWords>();
        words.buttonGo = menu.transform.Find("ButtonGo").gameObject;
        words.btnThreeSixtyLogin = menu.transform.Find("btnThreeSixtyLogin").gameObject;
        words.btnYouKeLogin = menu.transform.Find("btnYouKeLogin").gameObject;
        Node("FunctionPanelParent", start);
    }
}
