/*
 * Runs the nickname entry window. It binds the confirm and cancel clicks and shows placeholder and
 * hint text from the RankingPanel scripts. A typed name that passes validation is stored on
 * RankListManager, which is then asked to send it to the server. A later server error comes back
 * through setErrorMsg. The instance is fetched lazily from ModuleManager and cleared on destroy,
 * so the next access fetches and initialises it again.
 */
using UnityEngine;
using System.Text.RegularExpressions;


namespace VelteLix
{
    public class PlayerNameModule : MonoModuleInterface
    {
        private static PlayerNameModule _instance = null;
        private Events _event;

        private PlayerNameView _root;
        public PlayerNameModule() : base()
        { 
        }

        public static PlayerNameModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("PlayerNameView", true) as PlayerNameModule;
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

            initWindow("PlayerNameView");
            _root = (PlayerNameView)view;
            _root.layer = MonoUIInterface.MiddleLayer;
            initLabel();
            _root.addEvent(_root.ImgSure, Events.MOUSE_CLICK, AddPlayerName);
            _root.addEvent(_root.ImgCannel, Events.MOUSE_CLICK, imgCannelClick);
            return true;
        }

        private void imgCannelClick(Events evt)
        {
            // Cancelling resets both labels to the prompt text, so the window shows the prompt
            // again when reopened, and then turns rotation back on.
            initLabel();
            hide();
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

        private void initLabel()
        {
            _root.LabError.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("InputNickNameMsg");
            _root.InPlayerName.label.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("InputNickName");
        }
        private void AddPlayerName(Events evt)
        {


            _root.LabError.text = string.Empty;
            string nickName = _root.InPlayerName.label.text;
            // The untouched placeholder text counts as an empty name, so it fails the length
            // check.
            if (nickName == StaticGameScripts.GetSceneScript("RankingPanel").GetScript("InputNickName"))
            {
                nickName = string.Empty;
            }
            if (CheckNameLenth(nickName))
            {

                // Reaching here means the label text is the same string that just passed the
                // check.
                RankListManager.instance.playerName = _root.InPlayerName.label.text;
                RankListManager.instance.setNickNameToServer();
            }
        }

        public void setErrorMsg(string errors)
        {
            _root.LabError.text = errors;
        }


        private bool CheckNameLenth(string nickName)
        {
            Debug.Log("~~~~~~~~~~~~~~~~nickName:" + nickName);

            // An empty name gets CheckNameWarn01. For example, "Tom" passes, while "Tom;" or an
            // 11-character name gets CheckNameWarn. Only a name of 1 to 10 characters with none of
            // the characters in the excluded set returns true.
            if (nickName.Length == 0)
            {
                _root.LabError.text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("CheckNameWarn01");
            }
            else if (!Regex.IsMatch(nickName, "^[^%&',;=?$\"]+$") || nickName.Length > 10)
            {
                _root.LabError.text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("CheckNameWarn");
            }
            else
            {
                return true;
            }
            return false;
        }

        private void closeClick(Events evt)
        {
            hide();
        }
        public override void show()
        {
            base.show();
        }

        public override void hide()
        {
            base.hide();
        }
    }
}
