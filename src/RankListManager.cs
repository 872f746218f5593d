/*
 * Lazily created singleton that sends nickname, score and rank-query requests over
 * GameData.socket, each as a bean carrying a command string. Exceptions raised while sending are
 * caught and logged, so callers get neither an exception nor a result. setView keeps the calling
 * view in obj.
 */
using UnityEngine;
using System;
using VelteLix;

public class RankListManager : EventDispatcher
{
	private static RankListManager _instance;
	
	public static RankListManager instance {
		get {
			if (_instance == null) {
				_instance = new RankListManager ();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// An ObscuredInt from the AntiCheat library holds the score that uploadScoreToServer sends.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt score = 0;
	public string playerName;
	public bool isSuccess;
	
	public object obj;

	public void setView (System.Object obj)
	{
		this.obj = obj;	
	}

	/// <summary>
	/// Sets the name of the nick.
	/// </summary>
	public void setNickNameToServer ()
	{
		try {
			Debug.Log ("setNickNameToServer");	
			
			NickNameSaveSendBean sendBean = new NickNameSaveSendBean ();
			sendBean.cmd = "setNickName";
			sendBean.id = GameData.DeviceID;
			sendBean.name = playerName;
			
			// The bean is built before this check, but nothing is sent when the name or the device
			// id is empty.
			if (playerName == string.Empty || GameData.DeviceID == string.Empty) {
				return;
			}
			
			Debug.Log ("id:" + sendBean.id + "  name:" + playerName);
			
			GameData.socket.send (sendBean);
			
		} catch (Exception ex) {
			Debug.Log (ex.Message + "\n" + ex.StackTrace);		
		}
	}

	public void uploadScoreToServer ()
	{
		try {
			Debug.Log ("uploadScoreToServer");
			UploadScoreSendBean sendBean = new UploadScoreSendBean ();
			sendBean.cmd = "uploadScoreNew";
			sendBean.score = score;
			
			// The uploaded name is the saved nickName, not the playerName field.
			sendBean.name = PlayerStoreData.Instance.nickName;
			sendBean.deviceId = GameData.DeviceID;
			
			GameData.socket.send (sendBean);
			
		} catch (Exception ex) {
			Debug.Log (ex.Message + "\n" + ex.StackTrace);	
		}
	}


	public void QureyRankToServer ()
	{
		try {
			Debug.Log ("QureyRankToServer");
			QueryRankSendBean sendBean = new QueryRankSendBean ();
			sendBean.cmd = "qureyRankNew";
			sendBean.deviceID = GameData.DeviceID;
			GameData.socket.send (sendBean);
			
		} catch (Exception ex) {
			Debug.Log (ex.Message + "\n" + ex.StackTrace);		
		}
	}
	
	
}
