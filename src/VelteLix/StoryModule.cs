/*
 * Opening story scene. Init loads lines from the "Story" script table into the labels at zero
 * alpha, and show starts BeginSceneAndInit. For some pay channels or PTDesc values, that coroutine
 * first shows the company container for four seconds, then starts PlayStory. PlayStory fades the
 * labels in one after another and then loads MainMenu. The close button stops the story and loads
 * MainMenu at once, and _swithScene ensures the load happens only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VelteLix
{
    public class StoryModule : MonoModuleInterface
    {
        private Events _event;
        private StoryView _root;
        private TextScript narrativeScripts;
        /// <summary>
        /// Latch set by EnterMainMenu, so the scene loads once even when both the close button and
        /// the story's end call it.
        /// </summary>
        private bool _swithScene;
        public UILabel[] StoryLabels;
        /// <summary>
        /// Seconds each label takes to fade in, which is also the wait before the next label
        /// starts.
        /// </summary>
        private float lineInterval = 2f;
        #region unity function

        public StoryModule()
        {

        }

        private static StoryModule _instance = null;
        public static StoryModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("StoryView", true) as StoryModule;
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

            initWindow("StoryView");
            _root = view as StoryView;
            _root.layer = MonoUIInterface.BottomLayer;
            _root.addEvent(_root.CloseButton, Events.MOUSE_CLICK, closeClick);
            narrativeScripts = StaticGameScripts.GetSceneScript("Story");

            for (int i = 0; i < StoryLabels.Length; i++)
            {
                if (StoryLabels[i] == null)
                {
                    continue;
                }
                StoryLabels[i].alpha = 0;
                // Keys are "Begin1" plus the one-based index, so label 0 reads "Begin11" and label
                // 1 reads "Begin12".
                StoryLabels[i].text = narrativeScripts.GetScript("Begin1" + (i + 1));
            }

            Debug.Log("StoryModule start");
            return true;
        }

        void closeClick(Events evt)
        {
            // The string form of StopCoroutine only stops coroutines started by name, which is why
            // PlayStory is started with a string.
            StopCoroutine("PlayStory");
            EnterMainMenu();
        }

        IEnumerator BeginSceneAndInit()
        {
            // timeScale is reset to 1 because WaitForSeconds runs on scaled time and would never
            // finish at 0.
            Time.timeScale = 1;

            if (GameData.PTDesc == string.Empty)
            {
                CommonFunction.getMobilePhoneType();
            }
            _root.CompanyContainer.SetActive(false);
            _root.StoryContainer.SetActive(true);
            // The company container stays up for four seconds before the story when the pay
            // channel is EgamePay or PTDesc matches either of the two listed values.
            if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.EgamePay || GameData.PTDesc == "应用汇" || GameData.PTDesc == "安智市场")
            {
                _root.StoryContainer.SetActive(false);
                _root.CompanyContainer.SetActive(true);
                yield return new WaitForSeconds(4f);
                _root.StoryContainer.SetActive(true);
                _root.CompanyContainer.SetActive(false);
            }

            Debug.Log("PlayStory");
            StartCoroutine("PlayStory");
        }

        IEnumerator PlayStory()
        {
            _root.StoryContainer.SetActive(true);
            _root.CompanyContainer.SetActive(false);

            GlobalPlayerInfo.instance.GetComponent<SoundFXController>().Play();
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            // Needs at least six StoryLabels entries; null entries are skipped without waiting.
            // Six labels take 6 × 2 = 12 seconds, plus 1 more before MainMenu loads.
            for (int i = 0; i < 6; i++)
            {
                if (StoryLabels[i] == null)
                {
                    continue;
                }
                StoryLabels[i].alpha = 0;
                TweenAlpha.Begin(StoryLabels[i].gameObject, lineInterval, 1f);
                yield return new WaitForSeconds(lineInterval);
            }
            yield return new WaitForSeconds(1f);
            EnterMainMenu();

        }
        /// <summary>
        /// Guarded entry to MainMenu, shared by closeClick and the end of PlayStory.
        /// </summary>
        void EnterMainMenu()
        {
            if (_swithScene)
            {
                return;
            }
            _swithScene = true;
            SceneTools.LoadLevel("MainMenu");
        }

        public override void show()
        {
            base.show();
            // The object is reactivated because coroutines cannot start on an inactive GameObject.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            _root.CompanyContainer.SetActive(false);
            _root.StoryContainer.SetActive(true);
            Debug.Log("show InitScene");
            StartCoroutine(BeginSceneAndInit());
        }

        public override void hide()
        {
            base.hide();

        }
    }
}
