/*
 * Runs the settings window. The about button toggles it between a settings page with music and
 * sound on/off buttons and an about page with info, company, version and channel labels;
 * _isSetPanel tracks which page is shown. Music and sound are stored on GlobalPlayerInfo as 0 or 1
 * and saved through PlayerStoreData when the window closes. The singleton comes lazily from
 * ModuleManager. Several click handlers start ClickEventDelayActive, which can show the loading
 * view and load the SelectHero scene.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace VelteLix
{
    public class SettingModule : MonoModuleInterface
    {
        private static SettingModule _instance = null;
        private Events _event;

        private SettingMonoView _root;

        /// <summary>
        /// True while the settings page is shown. init ends by showing that page, matching the
        /// initial value.
        /// </summary>
        private bool _isSetPanel = true;

        public SettingModule()
            : base()
        {

        }

        public static SettingModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("SettingMonoView", true) as SettingModule;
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

        protected override bool init()
        {
            if (!base.init())
            {
                return false;
            }

            initWindow("SettingMonoView");
            _root = (SettingMonoView)view;
            _root.layer = MonoUIInterface.MiddleLayer;
            _root.Label_mousic.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Music");
            _root.Label_yinxiao.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Sound");
            // The sliders take the stored volumes but stay hidden on both pages.
            float volumeM = GlobalPlayerInfo.instance.MusicVol;
            float volumeS = GlobalPlayerInfo.instance.SoundVol;
            _root.Music_Slider.sliderValue = volumeM;
            _root.Sound_Slider.sliderValue = volumeS;
            _root.ChannelLabel.text = string.Empty;
            // GameData.companyName is used as a key into the MainMenu scripts, not shown directly.
            _root.companyNameLabel.text =StaticGameScripts.GetSceneScript("MainMenu").GetScript(GameData.companyName);
            _root.VersionLabel.text = "V" + GameData.Version;
            _root.addEvent(_root.btnAbout, Events.MOUSE_CLICK, aboutClick);
            _root.addEvent(_root.btnClose, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btnMusic, Events.MOUSE_CLICK, musicClick);
            _root.addEvent(_root.btnSound, Events.MOUSE_CLICK, soundClick);
            setPanel();

            Debug.Log("SettingModule start");
            return true;

        }

        private void closeClick(Events evt)
        {
            hide();

            PlayerStoreData.Instance.SaveData();
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
    
        }

        private void aboutClick(Events evt)
        {
            // Each click flips to the other page.
            if (_isSetPanel)
            {
                _isSetPanel = false;
                aboutPanel();
            }
            else
            {

                _isSetPanel = true;
                setPanel();
            }
        }

        private void musicClick(Events evt)
        {
            // Only an exact 0 counts as off. Any other value, such as 0.5, is set to 0 on click.
            if (GlobalPlayerInfo.instance.MusicVol == 0f)
            {
                GlobalPlayerInfo.instance.MusicVol = 1f;
                CommonFunction.ChangeButtonStatus(_root.btnMusic, "ON");
            }
            else
            {
                GlobalPlayerInfo.instance.MusicVol = 0f;
                CommonFunction.ChangeButtonStatus(_root.btnMusic, "OFF");
            }
        }
        private void soundClick(Events evt)
        {
            if (GlobalPlayerInfo.instance.SoundVol == 0f)
            {
                GlobalPlayerInfo.instance.SoundVol = 1f;
                CommonFunction.ChangeButtonStatus(_root.btnSound, "ON");
            }
            else
            {
                GlobalPlayerInfo.instance.SoundVol = 0f;
                CommonFunction.ChangeButtonStatus(_root.btnSound, "OFF");
            }
        }

        private void setPanel()
        {
            _root.Label_mousic.gameObject.SetActive(true);
            _root.Label_yinxiao.gameObject.SetActive(true);
            _root.Music_Slider.gameObject.SetActive(false);
            _root.Sound_Slider.gameObject.SetActive(false);
            _root.Lab_info.gameObject.SetActive(false);
            _root.companyNameLabel.gameObject.SetActive(false);
            _root.VersionLabel.gameObject.SetActive(false);
            _root.ChannelLabel.gameObject.SetActive(false);
            _root.btnMusic.gameObject.SetActive(true);
            // The button state is rebuilt from the stored volumes each time this page is shown.
            if (GlobalPlayerInfo.instance.MusicVol == 0f)
            {
                CommonFunction.ChangeButtonStatus(_root.btnMusic, "OFF");
            }
            else
            {
                CommonFunction.ChangeButtonStatus(_root.btnMusic, "ON");
            }
            _root.btnSound.gameObject.SetActive(true);
            if (GlobalPlayerInfo.instance.SoundVol == 0f)
            {
                CommonFunction.ChangeButtonStatus(_root.btnSound, "OFF");
            }
            else
            {
                CommonFunction.ChangeButtonStatus(_root.btnSound, "ON");
            }
            // The toggle label names the page the about button switches to, so here it reads
            // "About".
            _root.QieHuanLabel.text = StaticGameScripts.GetSceneScript("Setting").GetScript("About"); ;
        }
        private void aboutPanel()
        {
            _root.Label_mousic.gameObject.SetActive(false);
            _root.Label_yinxiao.gameObject.SetActive(false);
            _root.Music_Slider.gameObject.SetActive(false);
            _root.Sound_Slider.gameObject.SetActive(false);
            _root.Lab_info.gameObject.SetActive(true);
            _root.companyNameLabel.gameObject.SetActive(true);
            _root.VersionLabel.gameObject.SetActive(true);
            _root.ChannelLabel.gameObject.SetActive(true);
            _root.btnMusic.gameObject.SetActive(false);
            _root.btnSound.gameObject.SetActive(false);
            _root.QieHuanLabel.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Setting"); ;
            string channelString = String.Empty;

            // The channel text is built from two Android calls as "name - id".
            channelString = CommonFunction.CallAndroidMethod("getMMChannelCN");

            channelString = channelString + " - " + CommonFunction.CallAndroidMethod("getMMChannelID");
            _root.ChannelLabel.text = channelString;
        }

        public override void show()
        {
            base.show();
        }

        public override void hide()
        {
            base.hide();
        }

        private void touchClick(Events evt)
        {
            StartCoroutine(ClickEventDelayActive());
        }

        private void threeSixtyLoginClick(Events evt)
        {

            UnityEngine.Debug.Log("threeSixtyLoginClick");

            // Calls doSdkLogin with "0" on the current Unity Android activity. The using blocks
            // dispose both Java references afterwards.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("doSdkLogin", "0");
                }
            }

        }
        private void youKeLoginClick(Events evt)
        {
            StartCoroutine(ClickEventDelayActive());
        }

        private void bgImageClick(Events evt)
        {
            StartCoroutine(ClickEventDelayActive());
        }

        IEnumerator ClickEventDelayActive()
        {
            GlobalPlayerInfo globalPlayer = GlobalPlayerInfo.instance;
            
            // Nothing happens when firstPlayGameGoBattle returns true.
            if (!CommonFunction.firstPlayGameGoBattle())
            {
                DateTime EndData = DateTime.Parse(GameConstants.GameEndDate);

                // Play continues before GameEndDate or in release builds. Otherwise only an update
                // message is shown.
                if (DateTime.Now < EndData || GameData.isRelease)
                {
                    globalPlayer.currentGameMode =  GameMode.SingleMission;

                    // GlobalData is kept alive across the scene load.
                    DontDestroyOnLoad(UnityEngine.GameObject.Find("GlobalData"));
                    // Waits for the loading view's 0.5 s delay before starting the async load.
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
            // A missing module ends only this coroutine. The caller still goes on to load the
            // scene.
            if (module == null)
            {
                Debug.Log("LoadingMonoView is null");
                yield break;
            }
            module.show();
            yield return new WaitForSeconds(0.5f);
        }
    }
}
