/*
 * Shows a story screen after a battle scene is finished. show() divides the current map id by 100
 * to get a scene number, which selects both the story text key and the background sprite. Time
 * freezes once the open animation completes. The Continue button exits the battle scene through
 * BattleSceneManager, loads SelectLevel and hides the view.
 */
using UnityEngine;
using com.brimeFen.Events;

namespace VelteLix
{
    public class FinishSceneStoreModule : MonoModuleInterface
    {
        private Events _event;
        private FinishSceneStoryView _root;
        private int sceneID;
        private BattleSceneManager sceneManager;

        private float ss = 2;

        public FinishSceneStoreModule()
        {
        }

        private static FinishSceneStoreModule _instance = null;
        public static FinishSceneStoreModule instance
        {
            get
            {
                if ((UnityEngine.Object)_instance == (UnityEngine.Object)null)
                {
                    _instance = (FinishSceneStoreModule)ModuleManager.getModule("FinishSceneStoryView");
                    _instance.init();
                }

                return _instance;
            }
        }

        private void Start()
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

            initWindow("FinishSceneStoryView");
            _root = (FinishSceneStoryView)view;
            // Placed one layer above the middle layer.
            _root.layer = MonoUIViewInterface<EventHandlerInterface>.MiddleLayer + 1;

            _root.addEvent(_root.Continue, Events.MOUSE_CLICK, closeClick);

            return true;
        }

        private void closeClick(Events evt)
        {
            if(this.SceneManager != null) 
            {
                this.SceneManager.OnExitBattleScene(false);
                Debug.Log("FinishSceneStory Exit Battle Scene");
            }
            // The SelectLevel load is requested whether or not a scene manager was found.
            SceneTools.LoadLevel("SelectLevel");
            hide();
        }

        public override void show()
        {
            Debug.Log("Show FinishSceneStoryView");
            addEventListener(Events.VIEW_SHOW_COMPLETE, viewShowComplete);
            base.show();
            // Integer division: map id 305 gives scene 3, so the text key becomes "Story3" and the
            // sprite becomes "bg_customs scene_3".
            sceneID = GlobalPlayerInfo.instance.currentMapID / 100;
            _root.Description.text = StaticGameScripts.GetSceneScript("Story").GetScript("Story" + sceneID);
            _root.bg_scene.spriteName = "bg_customs scene_" + sceneID;
        }

        private void viewShowComplete(Events evt)
        {
            removeEventListener(Events.VIEW_SHOW_COMPLETE, viewShowComplete);
            // Time freezes only after the view finishes opening. This module does not set
            // timeScale again.
            Time.timeScale = 0;
            Debug.Log("viewShowComplete");
        }

        public override void hide()
        {
            base.hide();
        }

        private BattleSceneManager SceneManager {
            get {
                if (!sceneManager) 
                    sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
                return sceneManager;
            }
        }
    }
}
