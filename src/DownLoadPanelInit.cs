/*
 * Drives the scene download panel's buttons, progress bar and labels. On enable it registers
 * itself in GameData.downLoadPanelInit, and DownloadScenePackage uses that reference to push
 * progress, completion and failure back to this panel. Starting a download hides the start button,
 * shows the progress container, disables the panel's colliders and hands off to
 * DownloadScenePackage on the same object.
 */
using UnityEngine;
using VelteLix;


public class DownLoadPanelInit : MonoBehaviour {

	public UISprite progressBarDownLoad;
	public UILabel progressLabelDownLoad;
	public UILabel precentLabel;
	public UIButton loadBtn;
	public UIButton loadCloseBtn;

	public GameObject root;
	public GameObject processContainer;
	public UILabel DiamondLabel;

	bool progressStart = false;
	private string loading;
	private DownloadScenePackage scenePackage;

	void OnEnable(){
		GameData.downLoadPanelInit=this;
		scenePackage = GetComponent<DownloadScenePackage>();
		if(precentLabel != null){
			precentLabel.text="0.0%";
		}
		if(DiamondLabel != null){
			DiamondLabel.text="+"+GameConstants.DownloadDiamond;
		}
		if( progressLabelDownLoad != null && progressBarDownLoad != null){
			progressLabelDownLoad.text=StaticGameScripts.GetSceneScript("MainMenu").GetScript("loadSceneDesc");
			// Keeps the saved resume position within the current download size before it is shown.
			if(PlayerStoreData.Instance.loadSceneID > GameData.sceneTotal)
			{
				PlayerStoreData.Instance.loadSceneID = GameData.sceneTotal;
			}
			if(PlayerStoreData.Instance.loadSceneID > GameData.alertScenePanelID ){
				// A resumed download gets a pre-filled bar, 34 units wide for each scene past
				// GameData.alertScenePanelID, plus one.
				progressBarDownLoad.transform.localScale=new Vector3((PlayerStoreData.Instance.loadSceneID - GameData.alertScenePanelID )*34+1,18,1);
				progressLabelDownLoad.text="上次加载至第"+PlayerStoreData.Instance.loadSceneID+"个场景";
			}
		}
		if(loadBtn != null){
			loadBtn.gameObject.SetActive(true);
		}
		if(processContainer != null){
			processContainer.SetActive(false);
		}
	}

	public void downLoadSceneBtnState(bool stateFlag){
		root.collider.enabled = stateFlag;
		loadCloseBtn.gameObject.collider.enabled = stateFlag;//打开关闭场景下载按钮
		loadBtn.collider.enabled = stateFlag;//打开开始下载按钮
	}
	public void downLoadSceneFinishInit(bool stateFlag){
		progressLabelDownLoad.text="下载完成！";
		//打开按钮交互
		loadCloseBtn.gameObject.GetComponent<BoxCollider>().enabled = stateFlag;//关闭场景下载按钮
		loadBtn.gameObject.SetActive(!stateFlag);//关闭开始下载按钮
		//增加钻石
		PlayerStoreData.Instance.Diamond += GameConstants.DownloadDiamond;
		PlayerStoreData.Instance.SaveData();
		CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyGetPriceSuccess"));

	}
	float _oldPercent = 0;
	public void resetProgress(float percent){
		_oldPercent = percent;
	}
	public void setProgressLabel(string downLoadDesc){
		progressLabelDownLoad.text=downLoadDesc;
	}
	public void setProgressBar(Vector3 barVector3,float percent,int nowLoadID, int maxID){
		// Progress never moves backwards. resetProgress lowers the mark so that a retried download
		// can start again from zero.
		if(percent < _oldPercent)
			return;
		_oldPercent = percent;
		float p = percent;
		p = p <= 0 ? 0.01f : p;
		p = p >= 1 ? 1 : p;
		// The bar is 470 pixels at full width; e.g. 0.375 gives 176, and zero is raised to 0.01 so
		// that 4 pixels still show.
		progressBarDownLoad.width = (int)(470 * p);
		Debug.Log("~~~~~~~progressBarDownLoad.width:"+progressBarDownLoad.width);
		// Converts the fraction to a percentage truncated to two decimals, e.g. 0.123456 becomes
		// 12.34.
		percent = Mathf.Floor(percent*10000)/100;
		if(percent > 100)
		{
			percent = 100;
		}
		precentLabel.text=percent+"%";
		
		int a = nowLoadID;
		float b = maxID;
		
		progressLabelDownLoad.text=StaticGameScripts.GetSceneScript("MainMenu").GetScript("loadSceneDesc")+nowLoadID+" ("+a+"/"+b+")";
	}

	

	void ShowDownLoadingStart(){
		// Each check returns early when the requested scene set is already recorded as downloaded:
		// a count of 4 means the first set, 8 the second, and 12 both.
		if (GameData.currentDownLoadSceneCount == CsConst.downLoadSceneFirst.Length && PlayerStoreData.Instance.loadSceneFirstFlag) {
			return;
		}
		if (GameData.currentDownLoadSceneCount == CsConst.downLoadSceneSecond.Length && PlayerStoreData.Instance.loadSceneFlag) {
			return;
		}
		if (GameData.currentDownLoadSceneCount == CsConst.downLoadSceneSecond.Length + CsConst.downLoadSceneFirst.Length && PlayerStoreData.Instance.loadSceneFlag) {
			return;
		}

		//没有网络的判断处理
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("NoNet"));
			return;
		}
		loadBtn.gameObject.SetActive(false);
		//打开下载process
		processContainer.SetActive(true);
		//关闭按钮交互
		downLoadSceneBtnState(false);
		//下载场景
		scenePackage.StartDownloadScene();
		progressStart = true;
	}
	void closeDownLoading(GameObject btn){
		CommonFunction.GoWorkRotateHero();
		GamePool.despawn(this.gameObject);
	}
}
