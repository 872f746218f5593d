/*
 * Downloads scene packages one at a time into a version folder under persistentDataPath, resuming
 * from the position saved in PlayerStoreData. StartDownloadScene chooses the first list, the
 * second list, or both in turn, based on GameData.sceneTotal and the saved completion flags. Each
 * completed file then triggers the next request until the list ends. Progress and results go to
 * the panel registered in GameData.downLoadPanelInit. Finishing sets the flags, saves, and after a
 * short wait loads the Loading scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using VelteLix;

public class DownloadScenePackage : MonoBehaviour {

	private WebLoader _loader;
	private string httpSceneURL = ServerSetting.SceneURL;//所有场景包下载地址
	private string downLoadFileName=string.Empty;
	private string loadSceneDire=string.Empty;
	private int _errorCount = 0 ;

	private int[] sceneList;
	void Awake(){
		loadSceneDire=Application.persistentDataPath+"/"+GameData.Version;
	}

	public void StartDownloadScene(){
		// The total decides the case: 4 selects the first list, 8 the second, and 12 whichever of
		// the two is still unfinished. Any other total assigns no list.
		GameData.sceneTotal = GameData.currentDownLoadSceneCount;
		if(GameData.sceneTotal == CsConst.downLoadSceneFirst.Length && !PlayerStoreData.Instance.loadSceneFirstFlag){
			sceneList = CsConst.downLoadSceneFirst;
		}
		else if(GameData.sceneTotal == CsConst.downLoadSceneSecond.Length && !PlayerStoreData.Instance.loadSceneFlag){
			sceneList = CsConst.downLoadSceneSecond;
		}
		else if(GameData.sceneTotal == CsConst.downLoadSceneSecond.Length + CsConst.downLoadSceneFirst.Length && !PlayerStoreData.Instance.loadSceneFirstFlag){
			sceneList = CsConst.downLoadSceneFirst;
		}
		else if(GameData.sceneTotal == CsConst.downLoadSceneSecond.Length + CsConst.downLoadSceneFirst.Length && PlayerStoreData.Instance.loadSceneFirstFlag && !PlayerStoreData.Instance.loadSceneFlag){
			sceneList = CsConst.downLoadSceneSecond;
		}
		if(sceneList == null || sceneList.Length <= 0){
			return;
		}
		if(!Directory.Exists(loadSceneDire)){
			Directory.CreateDirectory(loadSceneDire);
		}
		// loadSceneID is 1-based and saved, so a new call resumes at the first scene not yet
		// completed.
		string urlFileName="scene_"+sceneList[PlayerStoreData.Instance.loadSceneID-1]+".unity";
		Debug.Log("StartDownloadScene4:"+httpSceneURL+"/"+GameData.Version+"/"+urlFileName);
		StartDownload(httpSceneURL+"/"+GameData.Version+"/"+urlFileName,urlFileName);
	}
	private void StartDownload(string url,string fileName){
		downLoadFileName = fileName;
		string filePath = Application.persistentDataPath+"/"+GameData.Version+"/"+downLoadFileName;
		// A file already on disk counts as finished: a synthetic COMPLETE event with no web object
		// advances the chain without writing anything.
		if(FileUtils.FileExists(filePath)){
			Events evt = new Events();
			evt.type=Events.COMPLETE;
			evt.data.put("url",url );
			evt.data.put("web",null );
			evt.data.put("response",string.Empty);
			evt.data.put("process",100.0f);
			evt.data.put("cookie",string.Empty );
			this.downLoadEvents(evt);
			return;
		}
		_loader = new WebLoader ();
		_loader.load (url);
		_loader.addEventListener (Events.PROCESS, downLoadEvents);
		_loader.addEventListener (Events.ERROR, downLoadEvents);
		_loader.addEventListener (Events.COMPLETE, downLoadEvents);
	}


	/// <summary>
	/// Downs the load events.
	/// </summary>
	/// <param name="evt">Evt.</param>
	private void downLoadEvents(Events evt){
		if(evt == null) {
			return;
		}
		WWW web = (WWW)evt.data.get("web");
		float process = (float)evt.data.get("process");
		string error=(string)evt.data.get("error");
		int loadingIndex = 0;
		if (evt.type == Events.ERROR) {
			Debug.Log("Error:" + error);
			_errorCount++;
			// The first and second errors retry the same scene with the bar reset; the third stops
			// and re-enables the panel's buttons. The count is cleared only after a download that
			// returns bytes completes.
			if(_errorCount <= 2){
				CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("ReTryDownload"));
				if (GameData.downLoadPanelInit != null) {
					GameData.downLoadPanelInit.resetProgress(0);
				}
				string urlFileName="scene_"+sceneList[PlayerStoreData.Instance.loadSceneID-1]+".unity";
				StartDownload(httpSceneURL+"/"+GameData.Version+"/"+urlFileName,urlFileName);
				
			}else{
				GameData.isEndLessDownloadScene = false;
				if(GameData.downLoadPanelInit != null){
					GameData.downLoadPanelInit.downLoadSceneBtnState(true);
					GameData.downLoadPanelInit.setProgressLabel(StaticGameScripts.GetSceneScript("MainMenu").GetScript("installSceneNoNet"));
				}
			}
		}else if(evt.type == Events.PROCESS){
			Debug.Log(process);
			// When both lists are queued, the running loadSceneCount spans all 12 scenes, while
			// loadSceneID restarts at 1 for the second list.
			if(GameData.sceneTotal == CsConst.downLoadSceneSecond.Length + CsConst.downLoadSceneFirst.Length)
			{
				loadingIndex = PlayerStoreData.Instance.loadSceneCount;
			}
			else
			{
				loadingIndex = PlayerStoreData.Instance.loadSceneID;
			}
			Process(loadingIndex , process, loadingIndex, GameData.sceneTotal);
			
		}else if(evt.type == Events.COMPLETE){
			if (web != null && web.bytes != null && web.bytes.Length > 0) {
				_errorCount = 0;
				byte[] bytes = web.bytes;
				string filePath = Application.persistentDataPath+"/"+GameData.Version+"/"+downLoadFileName;
				FileUtils.writeBytes(filePath,bytes);
			}
			
			if(GameData.sceneTotal == CsConst.downLoadSceneSecond.Length + CsConst.downLoadSceneFirst.Length)
			{
				loadingIndex = PlayerStoreData.Instance.loadSceneCount;
			}
			else
			{
				loadingIndex = PlayerStoreData.Instance.loadSceneID;
			}
			// Both counters advance and are saved before the next request, so an interrupted
			// download resumes after this scene.
			PlayerStoreData.Instance.loadSceneID++;
			PlayerStoreData.Instance.loadSceneCount++;
			PlayerStoreData.Instance.SaveData();
			if(PlayerStoreData.Instance.loadSceneID <= sceneList.Length){
				Process(loadingIndex , 100, loadingIndex, GameData.sceneTotal);
				string urlFileName="scene_"+sceneList[PlayerStoreData.Instance.loadSceneID-1]+".unity";
				StartDownload(httpSceneURL+"/"+GameData.Version+"/"+urlFileName,urlFileName);
			}else if(sceneList.Length == CsConst.downLoadSceneFirst.Length && sceneList.Length == GameData.sceneTotal){
				PlayerStoreData.Instance.loadSceneID=1;
				CommonFunction.gamePointHandle(GamePointState.DOWNLOAD_SCENE_SUCCESS);
				PlayerStoreData.Instance.loadSceneFirstFlag = true;
				PlayerStoreData.Instance.loadSceneFirstVersion = GameData.Version;
				PlayerStoreData.Instance.SaveData();
				if(GameData.downLoadPanelInit != null){
					GameData.downLoadPanelInit.downLoadSceneFinishInit(true);
				}
				downLoadSceneFinish();//进入主城
			}else if(sceneList.Length == CsConst.downLoadSceneFirst.Length && sceneList.Length < GameData.sceneTotal){
				PlayerStoreData.Instance.loadSceneID=1;
				PlayerStoreData.Instance.loadSceneFirstFlag = true;
				PlayerStoreData.Instance.loadSceneFirstVersion = GameData.Version;
				PlayerStoreData.Instance.SaveData();
				sceneList = CsConst.downLoadSceneSecond;
				Process(loadingIndex , 100, loadingIndex, GameData.sceneTotal);
				string urlFileName="scene_"+sceneList[PlayerStoreData.Instance.loadSceneID-1]+".unity";
				StartDownload(httpSceneURL+"/"+GameData.Version+"/"+urlFileName,urlFileName);
			}else if(sceneList.Length == CsConst.downLoadSceneSecond.Length){
				CommonFunction.gamePointHandle(GamePointState.DOWNLOAD_SCENE_SUCCESS);
				PlayerStoreData.Instance.loadSceneFirstFlag = true;
				PlayerStoreData.Instance.loadSceneFlag= true;
				PlayerStoreData.Instance.loadSceneFirstVersion = GameData.Version;
				PlayerStoreData.Instance.SaveData();
				if(GameData.downLoadPanelInit != null){
					GameData.downLoadPanelInit.downLoadSceneFinishInit(true);
				}
				downLoadSceneFinish();//进入主城
			}
		}
	}



	private void Process(int loadSceneID,float scenePercent,int nowLoadID,int maxID){
		Debug.Log("~~~~~~~~~~~~~~showProcess1");
		if(GameData.downLoadPanelInit != null){
			Debug.Log("~~~~~~~~~~~~~~showProcess2");
			float barWidth = 470;
			int a = maxID;
			float b = maxID - 1;
			float c = loadSceneID - 1;
			// The overall fraction is the completed scenes plus this scene's share, e.g. maxID 4
			// with scene 2 at 50% gives 0.25 + 0.125 = 0.375.
			float d = c/a+1f/a*scenePercent/100;
			if(scenePercent < 100 && d >= 1)
			{
				// An unfinished scene is capped below 1, so the bar never shows full before the
				// last file completes.
				d = 0.9999f;
			}
			float pWidth = Mathf.Clamp(d*barWidth,0.1f,barWidth);
			GameData.downLoadPanelInit.setProgressBar(new Vector3(pWidth,18,1),d,nowLoadID,maxID);
		}
	}

	/// <summary>
	/// downloadScene场景下载结束 跳转到主城
	/// </summary>
	public void downLoadSceneFinish(){
		StartCoroutine(downLoadSceneDelay());
	}
	
	private IEnumerator downLoadSceneDelay(){
		
		//角色锁定  点击下载包
		if(PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1].isLocked)
		{
			yield break;
		}
		yield return new WaitForSeconds(2.3f);		//等待一段时间 可以显示出进度条
		// The endless flag suppresses the scene load for this finish and is then cleared.
		if(!GameData.isEndLessDownloadScene)
		{
			SceneTools.LoadLevel("Loading");
		}
		GameData.isEndLessDownloadScene = false;
	}

}
