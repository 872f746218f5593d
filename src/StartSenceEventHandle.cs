/*
 * Start-scene controller. Start registers the object in GameData, fills two labels from the scene
 * script tables and shows an alert when config decryption failed. Clicks go through
 * ClickFunctionEvent into loginGame. loginGame needs the GlobalData object, stops on the
 * first-battle path, and applies the end-date gate before it sets single-mission mode and loads
 * SelectHero asynchronously behind the loading panel. Several popup and panel methods show or hide
 * their target by enabling its UIPanel and BoxCollider and moving it between y 0 and y 300.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using VelteLix;
using Debug = UnityEngine.Debug;
// 启动场景逻辑接口类
public class StartSenceEventHandle : MonoBehaviour
{
    /// <summary>
    /// Assigned in loginGame from the GlobalData object; null until then.
    /// </summary>
    private GlobalPlayerInfo globalPlayer;
    // Use this for initialization
    void Start()
    {
        GameData.startSenceEventHandle = this;
        Debug.Log("DataPath=" + Application.persistentDataPath + "           " + GameData.PTDesc);
        // GameObject.Find returns null for missing or inactive objects, so Start needs Btn_SureM
        // and lab_WarnStrMode active in the scene.
        GameObject.Find("Btn_SureM").GetComponentInChildren<UILabel>().text =
            StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes");
        UILabel lab_WarnStrMode = GameObject.Find("lab_WarnStrMode").GetComponent<UILabel>();
        lab_WarnStrMode.text =
            StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockEndlessModeCondition");

        // After a failed decryption the alert is shown but Start goes on, and nothing here
        // disables the login buttons.
        if (!GameData.decryptXMLFlag)
        {
			Debug.Log("解析配置文件出错，弹出提示重启窗口");
            AlertModule.instance.alert(StaticGameScripts.GetSceneScript("CommonDesc").GetScript("xmlDecrypt"));            
        }
    }

    public void ThreeSixtyLoginClick(GameObject obj)
    {
        UnityEngine.Debug.Log("ThreeSixtyLoginClick~");

        // Reaches the running Android activity through UnityPlayer.currentActivity and calls its
        // doSdkLogin with "0". The using blocks dispose the Java references, and the call has an
        // effect only in an Android player.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))  //获取当前的activity
            {
                jo.Call("doSdkLogin", new object[] { "0" });
            }
        }
    }

	public void ClickFunctionEvent(GameObject obj)
    {
        if (obj == null)
        {
            Debug.Log("ClickFunctionEvent obj is null");
            return;
        }
		// ButtonGo is hidden on any non-null click, including clicks that do not go on to start
		// the game.
		GameObject btnStart = GameObject.Find("ButtonGo");
		if(btnStart != null)
		{
			GameObjectUtil.hide(btnStart.gameObject);
		}
	    // Starts for ButtonGo or btnYouKeLogin. BgImage also starts unless GameData.PTDesc equals
	    // the one platform string tested here while the network is reachable; in that case the tap
	    // only hides ButtonGo.
	    if ("ButtonGo" == obj.gameObject.name || 
				"btnYouKeLogin" == obj.gameObject.name || 
				("BgImage" == obj.gameObject.name && GameData.PTDesc != "360手机助手") || 
				("BgImage" == obj.gameObject.name && GameData.PTDesc == "360手机助手" && Application.internetReachability == NetworkReachability.NotReachable))
		{
            Debug.Log("Start Game");
            GameData.isNormalLogin = true;

            loginGame();
        }
    }

    public void loginGame()
    {
        //这个地方没有判断是普通登陆还是非普通登陆
        Debug.Log("是否普通登录:" + GameData.isNormalLogin);
        
        // Without GlobalData it logs and returns, and when firstPlayGameGoBattle returns true
        // nothing further happens here.
        GameObject gd = GameObject.Find("GlobalData");
        if (gd != null)
        {
            globalPlayer = gd.GetComponent<GlobalPlayerInfo>();
        }
        else
        {
            Debug.Log("ClickFunctionEvent GlobalData is null");
            return;
        }
        if (!CommonFunction.firstPlayGameGoBattle())
        {
            CommonFunction.gamePointHandle(GamePointState.LOGIN_GAME);
            // DateTime.Parse throws FormatException if GameEndDate cannot be read; isRelease skips
            // the date limit but not the parse.
            DateTime endTime = DateTime.Parse(GameConstants.GameEndDate);
            if (DateTime.Now < endTime || GameData.isRelease)
            {
                //设置为主游戏模式
                globalPlayer.currentGameMode = GameMode.SingleMission;

                // Keeps GlobalData alive across the asynchronous load of SelectHero.
                UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("GlobalData"));

                ShowLoadingState();
                Application.LoadLevelAsync("SelectHero");
            }
            else
            {
                Debug.Log("Game Over Time : " + GameConstants.GameEndDate);
                CommonFunction.pushMessage((string.Format("有新版本的游戏, 请升级游戏! Date:{0}", GameConstants.GameEndDate)), true, false, true);
            }
        }
    }


	
	public void ShowRankingList()
	{
		// Spawned from GamePool under FunctionPanelParent at local z -200 with unit scale.
		GameObject rankingListPanel = GamePool.spawn("FunctionPanel/RankingListPanel", true);
		rankingListPanel.transform.parent = GameObject.Find("FunctionPanelParent").transform;
		rankingListPanel.transform.localPosition = new Vector3(0.0f, 0.0f, -200.0f);
		rankingListPanel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

	}


	private void ClickMutiGame()
    {
        GameObject chellgeMode = GameObject.Find("ChellgeMode");
        // The ChellgeMode popup's second child holds its label, and this use puts the not-open
        // text at x -150 before showing the popup.
        chellgeMode.transform.GetChild(1).GetComponent<UILabel>().text =
            StaticGameScripts.GetSceneScript("Global").GetScript("NotOpenPro");
        chellgeMode.transform.GetChild(1).transform.localPosition = new Vector3(-150, 60, -25);
        chellgeMode.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);
        chellgeMode.GetComponent<UIPanel>().enabled = true;
        chellgeMode.GetComponent<BoxCollider>().enabled = true;
    }

	/// <summary>
	/// 显示所有面板By类型
	/// </summary>
	/// <param name="Panelname"></param>
    public void ShowAllPanelByName(PanelName Panelname, bool isActive = true)
    {
        // The enum member's name is used as the GameObject name, so each PanelName value needs a
        // matching active object, or GetComponent on the null result throws.
        string name = Convert.ToString(Panelname);

		//show the panel
        ActivePanel(GameObject.Find(name), isActive);

		if(isActive)
		{
			this.PreparePanelWords(Panelname);
		}

    }

	/// <summary>
	/// 激活或取消激活显示面板
	/// </summary>
	/// <param name="panel"></param>
	/// <param name="isActive"></param>
    private void ActivePanel(GameObject panel, bool isActive)
    {        
        // Hides by turning off UIPanel and BoxCollider and moving to y 300 rather than
        // deactivating, so GameObject.Find can still locate the panel to show it again.
        panel.GetComponent<UIPanel>().enabled = isActive;
        panel.GetComponent<BoxCollider>().enabled = isActive;
        if (isActive)
        {
            panel.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);
        }
        else
        {
            panel.transform.localPosition = new Vector3(0.0f, 300.0f, -15.0f);
        }
    }

	/// <summary>
	/// 准备面板上把要显示的词
	/// </summary>
	/// <param name="panelname"></param>
    private void PreparePanelWords(PanelName panelname)
    {
        // Expects an object named Panel carrying SettingSenceWords to fill in the texts.
        GameObject.Find("Panel").GetComponent<SettingSenceWords>().PrepareForShow(panelname);
    }



    void CloseWuJinMoshi(GameObject obj)
    {
        // Moves ChellgeMode to y 300 and disables the panel and collider on the clicked object's
        // parent.
        GameObject.Find("ChellgeMode").transform.localPosition = new Vector3(0.0f, 300.0f, -15.0f);
        obj.transform.parent.gameObject.GetComponent<UIPanel>().enabled = false;
        obj.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    //显示加载界面
    public void ShowLoadingState()
    {
        // Turns on the panel and its LoadingAnimation that loginGame shows while SelectHero loads.
        GameObject loading = GameObject.Find("Loading");
        loading.GetComponent<UIPanel>().enabled = true;
        loading.GetComponent<LoadingAnimation>().enabled = true;
    }


    //显示无尽模式提示框
    private void ShowTishi()
    {
        GameObject chellgeMode = GameObject.Find("ChellgeMode");
        chellgeMode.transform.GetChild(1).GetComponent<UILabel>().text =
            StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockEndlessModeCondition");
        // Same popup as ClickMutiGame, but with the endless-mode unlock text and the label at x
        // -250.
        chellgeMode.transform.GetChild(1).transform.localPosition = new Vector3(-250, 60, -25);
        chellgeMode.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);
        chellgeMode.GetComponent<UIPanel>().enabled = true;
        chellgeMode.GetComponent<BoxCollider>().enabled = true;
    }

    private void SettingButtonClick()
    {
        // Shows the SettingMonoView module only when getModule returns one.
        MonoModuleInterface module = ModuleManager.getModule("SettingMonoView", true);
        if (module != null)
            module.show();
    }
}
