// The loading screen between the menus and a battle: a UI root that outlives the scene change, with
// the loading view whose module loads GlobalPlayerInfo.nextLevelName and stays up until that
// battle scene reports it is ready.
using UnityEngine;
using VelteLix;

public static class LoadingScene
{
    public static void Build()
    {
        Scenes.GlobalData();
        Transform camera = Scenes.UIRoot();
        camera.parent.gameObject.AddComponent<LoadNoDestory>();
        GameObject view = Scenes.Prefab("LoadingView", camera);
        view.GetComponent<LoadingModule>().startShow = true;
    }
}
