/*
 * Fills menu panel labels with text from the main-menu script table. At start it shows either two
 * platform login buttons or a single start button. StartLoadShouldWord picks a key list per panel,
 * SettingPanelWords pairs object names with text keys, and GetMenuItemWords fetches each text,
 * wrapping one long message.
 */
using UnityEngine;
using VelteLix;

public class SettingSenceWords : MonoBehaviour
{

	public UILabel SingleGameWord;
	public UILabel MuitGameWord;
	public UILabel ChallengeWord;
	public UITexture LogoPic;
	public Texture LogoCH;
	public Texture LogoEN;
	public GameObject buttonGo;
	public GameObject btnThreeSixtyLogin;
	public GameObject btnYouKeLogin;
	private GameObject checkLine;
	private GameObject noWeb;
	private GameObject hasWeb;
	private GameObject InputName;
	private GameObject InputPass;
	void Start ()
	{
		if (GameData.PTDesc == string.Empty) {
			CommonFunction.getMobilePhoneType ();
		}
		
		// The two login buttons appear only for one specific platform description, and only when
		// some network is reachable. Every other case gets the single start button.
		if (GameData.PTDesc == "360手机助手" && Application.internetReachability != NetworkReachability.NotReachable) {
			btnThreeSixtyLogin.gameObject.SetActive (true);
			btnYouKeLogin.gameObject.SetActive (true);
			buttonGo.gameObject.SetActive (false);
		}
			
		else{
			btnThreeSixtyLogin.gameObject.SetActive (false);
			btnYouKeLogin.gameObject.SetActive (false);
			buttonGo.gameObject.SetActive (true);
	} 
		Debug.Log ("main menu start~~~~~~~~~~~~~~~~~:" + GameData.PTDesc);
	}
	
	/***
	   * 设置界面text
	   */
	public void StartLoadShouldWord (PanelName PanelName)
	{
		// Each list holds object names, then the "0" marker, then text keys in reverse order. Both
		// halves must therefore be the same length.
		string[] keys = null;
		switch (PanelName) {
		case PanelName.CheckLinePanel:
			keys = new string[]{"InternetBtn", "WlanBtn", "0", "WLAN", "Internet"};
			break;
		case PanelName.CheckNetPanelNoWeb:
			keys = new string[]{"btnDone", "NoWebWarn", "0", "NoNet", "Sure"};
			break;
		case PanelName.CheckNetPanelWeb:
			keys = new string[]{"btnNetPanelSure", "btnNetPanelClose", "WebWarn", "0", "HasNet", "Cancel", "Sure"};
			break;
		case PanelName.MuitGameName:
			keys = new string[]{"btnCanelNamePanel", "btnClickSureBtn", "WarnName_head_00", "WarnName_head_01", "0", "InputNameWarmTips", "InputNameWord", "Sure", "Cancel"};
			break;
		case PanelName.MuitGamePass:
			keys = new string[]{"btnPassPanelSure", "btnPassPanelClose", "Warn_head_00", "0", "InputPassWord", "Cancel", "Sure"};
			break;
		}
		if (keys != null)
			SettingPanelWords (keys);
	}
	
	#region init words
	/**
	   * 控制界面text
	   */
	public void SettingPanelWords (string[] keys)
	{
		// Pairs keys[i] with its mirror keys[Length-i-1]. For CheckLinePanel, "InternetBtn" gets
		// "Internet", "WlanBtn" gets "WLAN", and index 2 reaches "0" and stops.
		for (int i = 0; i < keys.Length; i++) {
			if (keys [i] != "0") {
				GameObject.Find (keys [i]).GetComponentInChildren<UILabel> ().text = GetMenuItemWords (keys [keys.Length - i - 1]);
			} else
				break;
		}
	}
	
	
	/**
	   * 根据key获得控件中要显示的字
	   */
	private string GetMenuItemWords (string key)
	{
		if (key == "HasNet") {
			return InsertFormat (StaticGameScripts.GetSceneScript ("MainMenu").GetScript (key), 15, "\n");
		}
		
		return StaticGameScripts.GetSceneScript ("MainMenu").GetScript (key);
	}
	
	/**
	   * 插入字符
	   */
	
	public static string InsertFormat (string input, int interval, string value = "/r")
	{
		// Steps by interval+1 to move past a one-character insert. A 40-character input with
		// interval 15 and "\n" gets breaks at 15 and 31, then stops at 47. An input of exactly 30
		// characters gets no trailing break.
		for (int i = interval; i < input.Length; input = input.Insert (i, value), i += interval + 1)
			;
		
		return input;
	}
	#endregion
	
	/**
	   * 预先加载设置
	   */
	public void PrepareForShow (PanelName PanelName)
	{
		StartLoadShouldWord (PanelName);
	}
}
