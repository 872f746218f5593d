/*
 * Title screen. Init forces landscape orientation, wires the go button, the background and two
 * login buttons, then hides both login buttons so only the go button shows. Go, guest-login and
 * background clicks all run ClickEventDelayActive. Unless firstPlayGameGoBattle returns true, that
 * coroutine shows the loading view, waits half a second and loads the SelectHero scene.
 * Non-release builds past GameEndDate get an upgrade message instead.
 */
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
    public class MainMenuModule : MonoModuleInterface
    {
        private Events _event;
        private MainMenuView _root;

        #region unity function

        public MainMenuModule()
        {

        }

        private static MainMenuModule _instance = null;
        /// <summary>
        /// Cached instance, fetched under "MainMenuView" and initialized on first access; OnDestroy
        /// clears it.
        /// </summary>
        public static MainMenuModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("MainMenuView", true) as MainMenuModule;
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
            initWindow("MainMenuView");
            // Portrait autorotation is disabled so the screen can only turn between the two
            // landscape orientations.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            _root = view as MainMenuView;
            _root.layer = MonoUIInterface.BottomLayer;
            _root.addEvent(_root.ButtonGo, Events.MOUSE_CLICK, touchClick);
            _root.addEvent(_root.btnThreeSixtyLogin, Events.MOUSE_CLICK, threeSixtyLoginClick);
            _root.addEvent(_root.btnYouKeLogin, Events.MOUSE_CLICK, youKeLoginClick);

            // The phone type is resolved once; after that PTDesc is non-empty and the call is
            // skipped.
            if (GameData.PTDesc == string.Empty)
            {
                CommonFunction.getMobilePhoneType();
            }

            _root.btnThreeSixtyLogin.gameObject.SetActive(false);
            _root.btnYouKeLogin.gameObject.SetActive(false);
            _root.ButtonGo.gameObject.SetActive(true);
            _root.addEvent(_root.BgImage, Events.MOUSE_CLICK, bgImageClick);
            Debug.Log("MainMenuModule start");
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

        void touchClick(Events evt)
        {
            StartCoroutine(ClickEventDelayActive());
        }
        void threeSixtyLoginClick(Events evt)
        {
            Debug.Log("threeSixtyLoginClick");
            // Calls doSdkLogin("0") on the current Android activity through JNI, so it works only
            // on Android; the using blocks release the Java references.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("doSdkLogin", new System.Object[] { "0" });
                }
            }
        }
        void youKeLoginClick(Events evt)
        {
            StartCoroutine(ClickEventDelayActive());
        }

        void bgImageClick(Events evt)
        {
            StartCoroutine(ClickEventDelayActive());
        }
        IEnumerator ClickEventDelayActive()
        {
            GlobalPlayerInfo globalPlayer = GlobalPlayerInfo.instance;
            if(!CommonFunction.firstPlayGameGoBattle())
            {
                // DateTime.Parse throws if GameEndDate is not a parseable date. Release builds
                // ignore the end date.
                DateTime EndData = DateTime.Parse(GameConstants.GameEndDate);
                if (System.DateTime.Now < EndData || GameData.isRelease)
                {
                    globalPlayer.currentGameMode = GameMode.SingleMission;
                    // GlobalData is kept alive across the scene change.
                    DontDestroyOnLoad(GameObject.Find("GlobalData"));
                    // ShowLoadingState returns at once if the loading module is missing, and the
                    // scene load still proceeds.
                    yield return StartCoroutine(ShowLoadingState());
                    SceneTools.LoadLevelAsync("SelectHero");
                }
                else
                {
                    Debug.Log("Game Over Time : " + GameConstants.GameEndDate);
                    CommonFunction.pushMessage("有新版本的游戏，请升级游戏! " + GameConstants.GameEndDate, true, false, true);
                }
            }
        }

        IEnumerator ShowLoadingState()
        {
            MonoModuleInterface module = ModuleManager.getModule("LoadingMonoView", true);
            if (module == null)
            {
                Debug.Log("LoadingMonoView is null");
                yield break;
            }
            module.show();
            // The half-second pause lets the loading view appear before SelectHero starts loading.
            yield return new WaitForSeconds(0.5f);
        }

    }
}
