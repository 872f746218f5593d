/*
 * Loading screen shown while the game switches to GlobalPlayerInfo.nextLevelName. On init,
 * monoInit frees memory, picks a LoadingInfo tip, fills the labels and starts the async scene
 * load. The load starts either straight away or after mounting a scene AssetBundle read from
 * persistent storage. Update spins the two animation objects each frame and, once a
 * BattleSceneManager exists, points its OnInitializeFinished at OnFinishInitScene. The view
 * therefore stays up until the new scene reports it has initialized, not merely until the async
 * load completes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VelteLix
{
    public class LoadingModule : MonoModuleInterface
    {
        private LoadingView _root;
        public GameObject UIRoot;
        /// <summary>
        /// Handle of the current async scene load; set by monoInit, LoadLevel or
        /// OnFinishDownloadAsset and polled by Update.
        /// </summary>
        private AsyncOperation loadAsync;
        /// <summary>
        /// Becomes true in Update once loadAsync reports isDone and is not reset anywhere in this
        /// class.
        /// </summary>
        private bool enableScripts;
        /// <summary>
        /// Seconds accumulated in Update from Time.deltaTime.
        /// </summary>
        private float time = 0;
        private BattleSceneManager _battleSceneManager;

        #region unity function

        public LoadingModule()
        {

        }

        private static LoadingModule _instance = null;
        /// <summary>
        /// Lazily fetches the module registered as "LoadingView" and runs init on it; OnDestroy
        /// clears the cache so the next access fetches a fresh one.
        /// </summary>
        public static LoadingModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("LoadingView", true) as LoadingModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        void Start()
        {
            init();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _instance = null;
        }
        #endregion

        protected override bool init()
        {
            if (!base.init())
            {
                return false;
            }

            initWindow("LoadingView");
            _root = view as LoadingView;
            _root.layer = MonoUIInterface.AlertLayer;
            // UIRoot may already be assigned; otherwise the shared UI root is looked up, and
            // OnFinishInitScene destroys it.
            if(UIRoot == null)
            {
                UIRoot = CommonFunction.getUIRoot();
            }
            
            monoInit();
            return true;
        }

        public override void show()
        {
            base.show();
        }

        public override void hide()
        {
            base.hide();
        }

        void monoInit()
        {
            if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.NbPay)
            {
                GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().HideNbToolBar();
                GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().StartBattleGame = true;
            }
            // Unused assets are released and a garbage collection forced before the next scene
            // loads, so the old scene's memory is freed first.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            List<LoadingInfo> allLoadingInfoList = StaticGameData.LoadingInfoList;
            List<LoadingInfo> loadingInfoList = new List<LoadingInfo>();
            LoadingInfo loadingInfo = null;
            // Entries with beginSceneID 0 are added without further checks, and other entries only
            // if the player unlocked them earlier. An entry whose beginSceneID equals the current
            // map is recorded as unlocked, saved and chosen outright, which ends the scan.
            foreach (LoadingInfo info in allLoadingInfoList)
            {
                if (info.beginSceneID == 0)
                {
                    loadingInfoList.Add(info);
                }
                else
                {
                    if (PlayerStoreData.Instance.HasLoadingInfo(info.id))
                    {
                        loadingInfoList.Add(info);
                    }
                    if (info.beginSceneID == GlobalPlayerInfo.instance.currentMapID)
                    {
                        PlayerStoreData.Instance.avaliableLoadingInfoIDs.Add(info.id);
                        PlayerStoreData.Instance.SaveData();
                        loadingInfo = info;
                        break;
                    }
                }
            }
            // With no map-bound match, a tip is drawn from the candidates. The int overload of
            // Random.Range excludes its upper bound, so the index runs from 0 to Count-1, and at
            // least one candidate is required.
            if (loadingInfo == null)
            {
                loadingInfo = loadingInfoList[UnityEngine.Random.Range(0, loadingInfoList.Count)];
            }
            TextScript loadingDescribe = StaticGameScripts.GetSceneScript("LoadingDescribe");
            // Keys join type and describeIndex; for example, type 2 with index 3 reads "name_2_3"
            // here and "describe_2_3" below.
            _root.TitleLabel.text = loadingDescribe.GetScript("name_" + loadingInfo.type + "_" + loadingInfo.describeIndex);
            _root.DescribeLabel.text = loadingDescribe.GetScript("describe_" + loadingInfo.type + "_" + loadingInfo.describeIndex);
            _root.LoadingLabel.text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Loading");
            GameObject.Find("GlobalData").audio.Stop();
            string nextLevelName = GlobalPlayerInfo.instance.nextLevelName;
            // The level name must end in a digit and contain '_' for these parses to succeed.
            Debug.Log("====Start load battle scene : " + nextLevelName + "====" + gameObject.name + "        " + int.Parse(nextLevelName.Substring(nextLevelName.Length - 1)));
            Debug.Log(nextLevelName.Split('_')[1]);

            if (!GameData.isRelease)
            {
                GameData.alertScenePanelID = GameData.nativeStartDownloadSceneID;
            }
            else
            {
                GameData.alertScenePanelID = GameData.nativeStartDownloadSceneID;
            }

            // Example: "scene_12" splits into "scene" and "12". If 12 is at least
            // alertScenePanelID, the scene comes from its downloaded bundle; otherwise it is
            // loaded by name directly.
            if (nextLevelName.Contains("scene_") && int.Parse(nextLevelName.Split('_')[1]) >= GameData.alertScenePanelID)
            {
                StartCoroutine(LoadLevel(nextLevelName));
            }
            else
            {
                loadAsync = SceneTools.LoadLevelAsync(nextLevelName);
            }
            CommonFunction.HideAllRenderTextureRole();
        }


        IEnumerator LoadLevel(string levelName)
        {
            string path = string.Empty;
            // The bundle file sits at persistentDataPath/<Version>/<levelName>.unity.
            path = Application.persistentDataPath + "/" + GameData.Version + "/" + levelName + ".unity";
            Debug.Log(path);
            // Unload(true) releases the previous scene bundle together with every object loaded
            // from it, so only one scene bundle stays mounted.
            if (SceneBundleManager.SceneBundle != null)
            {
                SceneBundleManager.SceneBundle.Unload(true);
            }

            byte[] bytes = FileUtils.readBytes(path);
            AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(bytes);
            // The bundle is kept in SceneBundleManager so the next call here can unload it.
            SceneBundleManager.SceneBundle = bundle;

            loadAsync = SceneTools.LoadLevelAsync(levelName);
            // Nothing is awaited, so all of this runs synchronously inside StartCoroutine.
            yield break;
        }

        void Update()
        {
            // The BattleSceneManager object only exists after the new scene loads, so Find is
            // retried every frame until it succeeds.
            if (_battleSceneManager == null)
            {
                GameObject bsmObj = GameObject.Find("BattleSceneManager");
                if (bsmObj != null)
                {
                    _battleSceneManager = bsmObj.GetComponent<BattleSceneManager>();
                }
                
            }
            if (_battleSceneManager)
            {
                // The callback is reassigned every frame while the manager exists.
                _battleSceneManager.OnInitializeFinished = OnFinishInitScene;
            }
            if (!enableScripts && loadAsync != null && loadAsync.isDone)
            {
                enableScripts = true;
            }
            time += Time.deltaTime;

            // Both animations turn at 30 degrees per second, in opposite directions.
            float speed = 30f;
            _root.Animation1.transform.Rotate(0, 0, Time.deltaTime * speed, Space.Self);
            _root.Animation2.transform.Rotate(0, 0, -Time.deltaTime * speed, Space.Self);
        }
        public void OnFinishInitScene()
        {//需要由场景控制LodingView结束时间
            Debug.Log("OnFinishInitScene");
            // Hiding the view and destroying UIRoot is what ends the loading screen.
            hide();
            if (UIRoot != null)
            {
                Destroy(UIRoot);
            }
        }
        public void OnFinishDownloadAsset()
        {
            // Starts loading nextLevelName by name, replacing any earlier loadAsync.
            var nextLevelName = GlobalPlayerInfo.instance.nextLevelName;
            loadAsync = SceneTools.LoadLevelAsync(nextLevelName);
        }

    }
}
