using VelteLix;
using System.Text.RegularExpressions;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Player name basis.
/// </summary>
public class PlayerNameBasis : MonoBehaviour {
	
	/// <summary>
	/// 确认
	/// </summary>
	public GameObject ImgSure;
	
	
	/// <summary>
	/// The img cannel.
	/// </summary>
	public GameObject ImgCannel;
	
	/// <summary>
	/// The name of the player.
	/// </summary>
	public UILabel PlayerName;
	
	public UILabel ShowInfo;
	
	GlobalPlayerInfo playerInfo;
	
	
	void Start () {
		
		
		// Registers this view with the shared RankListManager before any name request can be sent.
		RankListManager.instance.setView(this);
		
		this.playerInfo = GlobalPlayerInfo.instance;
		ImgSure.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Sure");
		ImgCannel.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Cancel");
		
		//取消事件
		UIEventListener.Get(this.ImgCannel).onClick = ClosePanel;
		
		UIEventListener.Get(this.ImgSure).onClick = AddPlayerName;
		
	}
	
	
	public void SetPlayerName(){
		PlayerStoreData.Instance.nickName = this.PlayerName.text;
		GamePool.despawn(this.gameObject);
	}
	

	
	/// <summary>
	/// Fails the result.
	/// </summary>
	/// <param name="msg">Message.</param>
	public void FailtResult(string msg){
		this.ShowInfo.text = msg;
	}
	
	/// <summary>
	/// 点击触发
	/// </summary>
	/// <param name="button">Button.</param>
	private void AddPlayerName(GameObject button){
		
        if(CheckNameLenth(this.PlayerName.text)){
			RankListManager.instance.playerName = this.PlayerName.text;
			RankListManager.instance.setNickNameToServer();
		}
	}
	
	/// <summary>
	/// 检测玩家名字是否合法
	/// </summary>
	/// <returns><c>true</c> if is match the specified nickName; otherwise, <c>false</c>.</returns>
	/// <param name="nickName">Nick name.</param>
	private bool CheckNameLenth(string nickName){
		// Rejects names containing % & ' , ; = ? $ or a double quote. Because of the + the pattern
		// also rejects an empty string, so the empty-name message below is never reached.
		if(!Regex.IsMatch(nickName,"^[^%&',;=?$\"]+$")){
			this.ShowInfo.text = (string)StaticGameScripts.GetSceneScript("MainMenu").GetScript("CheckNameWarn");
			return false;
		}
		// Names of more than 10 characters are rejected.
		if(nickName.Length >10){
			this.ShowInfo.text = (string)StaticGameScripts.GetSceneScript("MainMenu").GetScript("CheckNameWarn");
			return false;
		}else if(nickName.Length == 0){
			this.ShowInfo.text = (string)StaticGameScripts.GetSceneScript("MainMenu").GetScript("CheckNameWarn01");
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Closes the panel.
	/// </summary>
	private void ClosePanel(GameObject button){
		GamePool.despawn(this.gameObject);
	}
}
