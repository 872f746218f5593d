/*
 * Turns a clicked level button, or a map ID, into a scene ID and map ID stored in global state.
 * After the access checks it shows a download panel, hands off to the weapon recommendation,
 * starts the level task, or pops an unlock panel. Both IDs come from "_"-separated GameObject
 * names. UnlockClickMap charges diamonds, records the map as unlocked, and runs the same flow
 * again.
 */
using UnityEngine;
using System.Collections;
public class LevelClick : MonoBehaviour
{
    /// <summary>
    /// Last resolved map ID, passed to the unlock popup.
    /// </summary>
    private int ClickMapID;
    /// <summary>
    /// Last resolved scene ID. It is used for the unlock price, so the popups and unlock need a
    /// prior click to set it.
    /// </summary>
    public int ClickSceneID;
    /// <summary>
    /// Last clicked button. It is null after ChlidLevelClickByID, and the unlock path uses that to
    /// choose how to re-enter the flow.
    /// </summary>
    private GameObject ButtonGo;
	
    /// <summary>
    /// Saves the names in GameData so setNameAndMapid can replay the same click later.
    /// </summary>
    public void ChlidLevelClick(GameObject btn){
        //当前点击关卡的父节点Name
        VelteLix.GameData.itemNameLevel=btn.transform.parent.parent.gameObject.name;
        //当前点击关卡的Name
        VelteLix.GameData.mapIdLevel=btn.gameObject.name.Split ('_')[1];
        //当前点击关卡父节点的Name parent:box parent:scroll
        VelteLix.GameData.currentLevelBtnParent=this.gameObject.name;
        ButtonGo=btn;
        setItemNameAndMapId(ButtonGo);
    }

    private void setItemNameAndMapId(GameObject btn){
        //当前点击关卡的父节点Name
        string itemName=btn.transform.parent.parent.gameObject.name;
        //当前点击关卡的Name
        string mapId=btn.gameObject.name.Split ('_')[1];
        ShowMap(itemName,mapId);
    }

    //设置最近解锁页的名字Mapid
    public void setNameAndMapid(){
        string itemName=VelteLix.GameData.itemNameLevel;
        string mapId=VelteLix.GameData.mapIdLevel;
        ShowMap(itemName,mapId);
        VelteLix.GameData.itemNameLevel=string.Empty;
        VelteLix.GameData.mapIdLevel=string.Empty;
    }

    /// <summary>
    /// The scene comes from the part after "_" in the grandparent's name and the map index from the
    /// button name. "Item_3" with "Btn_5" gives scene 3 and map 305. Scene 11 adds 1, so "Btn_2"
    /// gives 1103.
    /// </summary>
    private void ShowMap(string itemName,string mapId){
        string likeScene=itemName;
        string likeMap=mapId;
        string[] cennames = likeScene.Split('_');

        int realsceneid = int.Parse(cennames[1]);

        int realMapID = 0;
        if (realsceneid == 11)
        {
            realMapID = realsceneid*100 + int.Parse(likeMap)+1;   //适应服务器ID
        }
        else
        {
            realMapID = realsceneid*100 + int.Parse(likeMap);
        }

        this.ClickMapID = realMapID;
        this.ClickSceneID = realsceneid;

		string ClickMapIDStr=realMapID.ToString ();
		Debug.Log ("ClickMapID="+this.ClickMapID+" ClickSceneID:"+this.ClickSceneID);

        Debug.Log ("PlayerStoreData.Instance.loadSceneFirstFlag:" + PlayerStoreData.Instance.loadSceneFirstFlag + " PlayerStoreData.Instance.loadSceneFlag:" + PlayerStoreData.Instance.loadSceneFlag);

		PlayerStoreData.Instance.CurrentID = int.Parse(likeMap);
		VelteLix.GameData.CurrentSenceMapID = realMapID;

        // UnLockAllScene, or a map ID bought through UnlockClickMap, bypasses both the scene check
        // and the map check.
        if (PlayerStoreData.Instance.IsSceneAccessable(realsceneid) || VelteLix.GameConstants.UnLockAllScene || PlayerStoreData.Instance.UnLockMapIDs.Contains(realMapID))
        {//有访问此场景的权限
            if (PlayerStoreData.Instance.IsMapAccessable(realMapID) || VelteLix.GameConstants.UnLockAllScene || PlayerStoreData.Instance.UnLockMapIDs.Contains(realMapID))
            {  //有权限访问该地图
                // SceneDatas is indexed by hundreds minus one: map 305 reads index 2.
                GlobalPlayerInfo.instance.nextLevelName = StaticGameData.SceneDatas[realMapID / 100 - 1].sceneName;

                GlobalPlayerInfo.instance.currentMapID = realMapID;

                // Scenes from alertScenePanelID up to below alertScenePanelIDSecond need the first
                // download pack. Higher scenes need both packs, or only the second once the first
                // is loaded. The pack count is set before the panel is shown.
                if (ClickSceneID >= VelteLix.GameData.alertScenePanelID && ClickSceneID < VelteLix.GameData.alertScenePanelIDSecond && !PlayerStoreData.Instance.loadSceneFirstFlag)
                {
                        Debug.Log("loadScenePanel1:" + PlayerStoreData.Instance.loadSceneFirstFlag);
                        VelteLix.GameData.currentDownLoadSceneCount = CsConst.downLoadSceneFirst.Length;
                        this.loadScenePanel();
                }
                else
                    if (ClickSceneID >= VelteLix.GameData.alertScenePanelIDSecond && !PlayerStoreData.Instance.loadSceneFirstFlag)
                    {
                            Debug.Log("loadScenePanel2:" + PlayerStoreData.Instance.loadSceneFirstFlag);
                            VelteLix.GameData.currentDownLoadSceneCount = CsConst.downLoadSceneFirst.Length + CsConst.downLoadSceneSecond.Length;
                            this.loadScenePanel();
                    }
                    else
                        if (ClickSceneID >= VelteLix.GameData.alertScenePanelIDSecond && PlayerStoreData.Instance.loadSceneFirstFlag && !PlayerStoreData.Instance.loadSceneFlag)
                        {
                                Debug.Log("loadScenePanel3:" + PlayerStoreData.Instance.loadSceneFlag);
                                VelteLix.GameData.currentDownLoadSceneCount = CsConst.downLoadSceneSecond.Length;
                                this.loadScenePanel();

                        }
                        else
                        {

						//这里判断是不是第一次出现4 和 2 大关底下的点击事件
						if (ClickMapIDStr[2] == '2' || ClickMapIDStr[2] == '4')
						{
							if (VelteLix.GameData.enterGuanQia)
							{
								VelteLix.GameData.isFightClick = true;
								tuiJianWeapon();
								return;
							}
						}
							VelteLix.LevelTaskStartModule.instance.ShowStartTaskBattle(realMapID);
                    }
            }
            else
            {
                //弹窗：当前章节未解锁
                PopWarnBoardForMap();
            }
        }
        else
        {
            //弹窗：当前关卡未解锁
            PopWarnBoardForScene();
        }
    }

    /// <summary>
    /// Spawns the panel under the "Anchor" object. If both flags are true, the diamond text wins
    /// because it is assigned last; with neither, the text is left unchanged.
    /// </summary>
    public void NotEnoughDFIBorads(bool NoGold=false, bool NoDiamond=false)
    {
        Debug.Log("RotateHero  enable=false");
        GameObject word = VelteLix.GamePool.spawn("SelectHero/NotEnoughTokenPanel", true);
        word.transform.parent = GameObject.Find("Anchor").transform;
        word.transform.localPosition = new Vector3(0, 0, -400);
        word.transform.localScale = new Vector3(1, 1, 1);
        NotEnoughTokenPanel m_NotEnoughTokenPanel = word.GetComponent<NotEnoughTokenPanel>();
        m_NotEnoughTokenPanel.NotTokenStr.lineWidth = 330;
        m_NotEnoughTokenPanel.NotTokenStr.multiLine = true;
        if (NoGold)
        {
            m_NotEnoughTokenPanel.NotTokenStr.text = StaticGameScripts.GetSceneScript("Shop").GetScript("NoGold"); 
        }
        if (NoDiamond)
        {
            m_NotEnoughTokenPanel.NotTokenStr.text = StaticGameScripts.GetSceneScript("Shop").GetScript("NoDiamond"); 
        }
    }

    //解锁Clickmap
    public void UnlockClickMap(int mapID)
    {
        // The unlock runs after a 0.1 second delay in a coroutine.
        StartCoroutine(delayUnlockClickMap(mapID));
    }
    private IEnumerator delayUnlockClickMap(int mapID){
        yield return new WaitForSeconds(0.1f);
        Debug.Log("UnlockClickMap "+mapID);
        if(!PlayerStoreData.Instance.UnLockMapIDs.Contains(mapID)){
            // The price depends on CurrentFocusSceneID and ClickSceneID, not on the mapID
            // argument.
            int needDiamond=CommonFunction.GetUnlockMapDiamond(VelteLix.GameData.CurrentFocusSceneID,ClickSceneID);
            if(PlayerStoreData.Instance.Diamond>=needDiamond){
                PlayerStoreData.Instance.Diamond-=needDiamond;
                // Adding the ID to UnLockMapIDs lets the re-run below pass both access checks.
                // Saving first keeps the purchase if the flow fails later.
                PlayerStoreData.Instance.UnLockMapIDs.Add(mapID);
                PlayerStoreData.Instance.SaveData();
                if(VelteLix.GameData.levelPanelManager!=null){
                    VelteLix.GameData.levelPanelManager.refleshLevelTop();
                }
                if(ButtonGo!=null){
                    string spriteName ="btn_checkpoint_5";
                    UIButton button = ButtonGo.GetComponent<UIButton>();
                    // Switches the clicked button to the unlocked sprite before re-entering the
                    // flow.
                    CommonFunction.ChangeButtonStatus(button, spriteName);

                    setItemNameAndMapId(ButtonGo);
                }else{
                    ChlidLevelClickByID(mapID);
                }

                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("SelectLevel").GetScript("UnLockNewMapID"), true, false, true);
            }else{
                // Shows the currency purchase panel without charging anything when diamonds are
                // short.
                CommonFunction.showMoneyPurchasePanel(true);
            }
        }else{
            if(ButtonGo!=null){
                setItemNameAndMapId(ButtonGo);
            }else{
                ChlidLevelClickByID(mapID);
            }
        }
    }

    /// <summary>
    /// Takes only the first digit as the scene, so 305 gives scene 3. Unlike ShowMap it ignores
    /// UnLockAllScene, skips the weapon-recommendation check, and clears ButtonGo.
    /// </summary>
    public void ChlidLevelClickByID(int id)
    {
        string sceneID = id.ToString().Substring(0, 1);
        int realsceneid = int.Parse(sceneID);
        this.ClickMapID = id;
        this.ClickSceneID = realsceneid;
        ButtonGo = null;
        if (PlayerStoreData.Instance.IsSceneAccessable(realsceneid) || PlayerStoreData.Instance.UnLockMapIDs.Contains(id))
        {//有访问此场景的权限
            if (PlayerStoreData.Instance.IsMapAccessable(id) || PlayerStoreData.Instance.UnLockMapIDs.Contains(id))
            { 
                GlobalPlayerInfo.instance.nextLevelName = StaticGameData.SceneDatas[id / 100 - 1].sceneName;

                GlobalPlayerInfo.instance.currentMapID = id;

                if (realsceneid >= VelteLix.GameData.alertScenePanelID && realsceneid < VelteLix.GameData.alertScenePanelIDSecond && !PlayerStoreData.Instance.loadSceneFirstFlag)
                {
                        VelteLix.GameData.currentDownLoadSceneCount = CsConst.downLoadSceneFirst.Length;
                        this.loadScenePanel();

                }
                else
                    if (realsceneid >= VelteLix.GameData.alertScenePanelIDSecond && !PlayerStoreData.Instance.loadSceneFirstFlag)
                    {
                            VelteLix.GameData.currentDownLoadSceneCount = CsConst.downLoadSceneFirst.Length + CsConst.downLoadSceneSecond.Length;
                            this.loadScenePanel();

                    }
                    else
                        if (realsceneid >= VelteLix.GameData.alertScenePanelIDSecond && PlayerStoreData.Instance.loadSceneFirstFlag && !PlayerStoreData.Instance.loadSceneFlag)
                        {
                                VelteLix.GameData.currentDownLoadSceneCount = CsConst.downLoadSceneSecond.Length;
                                this.loadScenePanel();
                        }
                        else
                        {
                            VelteLix.LevelTaskStartModule.instance.ShowStartTaskBattle(id);
                        }
            }
            else
            {
                //弹窗：当前章节未解锁
                PopWarnBoardForMap();
            }
        }
        else
        {
            //弹窗：当前关卡未解锁
            PopWarnBoardForScene();
        }
    }

	/// <summary>
	/// Does nothing unless GameData.seHandle has been set.
	/// </summary>
	private void tuiJianWeapon(){
		if (VelteLix.GameData.seHandle != null) {
			VelteLix.GameData.seHandle.tuiJianWeapon ();
		}
	}

    private void LevelTaskClickOK()
    {
    }

    public void TaskButtonClick()
    {
        SceneTools.LoadLevelAsync("Loading");
    }

    /// <summary>
    /// Both popups pass this LevelClick with a diamond price computed from the focused scene and
    /// the clicked scene.
    /// </summary>
    private  void PopWarnBoardForScene()
    {
        int needDiamond=CommonFunction.GetUnlockMapDiamond(VelteLix.GameData.CurrentFocusSceneID,ClickSceneID);
        VelteLix.UnLockMapModule.instance.PopUnLockScenePanel(this.ClickMapID,this,needDiamond);
    }

    private void PopWarnBoardForMap()
    {

		Debug.Log ("关卡暂未解锁");
        int needDiamond=CommonFunction.GetUnlockMapDiamond(VelteLix.GameData.CurrentFocusSceneID,ClickSceneID);
        VelteLix.UnLockMapModule.instance.PopUnLockScenePanel(this.ClickMapID,this,needDiamond);
    }

    private void loadScenePanel()
    {
        // Shows the download panel; the pack count was set by the caller just before.
        VelteLix.DownLoadMonoModule.instance.show();
    }
}
