/*
 * Runs the revive panel shown when a player dies in battle. resurrection opens it for the dead
 * player's object, caches that object's PlayerController and PlayerBattleStatistics, and shows the
 * diamond price. The Close button leaves for the level-select scene. The Resurrection button
 * either opens the purchase panel when diamonds are short or pays and calls bornAgainHandle to
 * revive main players. The singleton is fetched lazily from ModuleManager and cleared on destroy.
 */
using UnityEngine;

namespace VelteLix
{
    public class ResurrectionModule : MonoModuleInterface
    {
        new private static ResurrectionModule _instance = null;

        private Events _event;
        private ResurrectionView _root;
        /// <summary>
        /// The first read asks ModuleManager for the "ResurrectionView" module and runs init on it;
        /// after OnDestroy clears the field, the next read fetches it again.
        /// </summary>
        static public ResurrectionModule instance
        {
            get {
                if (_instance == null) {
                    _instance = ModuleManager.getModule("ResurrectionView", true) as ResurrectionModule;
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

        private GlobalPlayerInfo playerInfo;
        private PlayerController _characterController;
        private PlayerBattleStatistics playerStatistics;
        private bool bornZhiFu = false;
        private int countDownTime = GameData.bornCountDownTime;

        /// <summary>
        /// Can run both from the instance getter and from Start; when base.init returns false,
        /// window setup and button wiring are skipped.
        /// </summary>
        protected override bool init()
        {
            if (!base.init())
            {
                return false;
            }
            
            initWindow("ResurrectionView");
            
            _root = (ResurrectionView)view;
            _root.layer = MonoUIInterface.MiddleLayer;
            _root.addEvent(_root.btn_Close, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btn_Resurrection, Events.MOUSE_CLICK, resurrectionPlayer);

            return true;
        }

        private void closeClick(Events evt)
        {
            hide();

            //激活免费枪推荐
            if (PlayerStoreData.Instance.GetGun(GameData.tuijianGunId) == null && PlayerStoreData.Instance.SelectedChar.outfit.currentGunID != GameData.tuijianGunId)
            {
                GameData.recommendGunPop = true;
            }

            enabled = false;
            // The battle scene is told about the exit before the level-select scene is loaded.
            if (SceneTalkManager.instance.battleSceneManager)
            {
                SceneTalkManager.instance.battleSceneManager.OnExitBattleScene(false);
            }
            SceneTools.LoadLevel("SelectLevel");
            
        }

        // 复活
        public void resurrectionPlayer(Events evt)
        {
            GuideManager.Instance.OnResurrection();
            Debug.Log("开始复活");

            // The comparison is strict, so a price equal to the balance is paid: price 50 with 50
            // diamonds goes to the else branch.
            if (playerStatistics.ResurrectionDiamond > PlayerStoreData.Instance.Diamond)
            {
                bornZhiFu = true;
                GameData.buyTypeGlobal = BuyType.Born;
                CommonFunction.showMoneyPurchasePanel(true);
            }
            else
            {
                // Deducts the larger of BASE_RESURRECTION_COST and the stats price, so the charge
                // never drops below the base cost.
                PlayerStoreData.Instance.Diamond -= Mathf.Max(CsConst.BASE_RESURRECTION_COST, playerStatistics.ResurrectionDiamond);
                bornAgainHandle();
            }
            // Saving happens on both branches, after a deduction or after the purchase panel
            // opens.
            PlayerStoreData.Instance.SaveData();
            GuideManager.Instance.OnResurrection();
        }

        public void bornAgainHandle()
        {
            enabled = false;
            if (SceneTalkManager.instance.battleSceneManager)
            {
                SceneTalkManager.instance.battleSceneManager.OnPlayerRebirth();
            }
            
            var deathPlayer = CommonFunction.getDeadPlayer();

            // Only dead players flagged isMain are revived; null entries and other players are
            // skipped.
            if (deathPlayer != null && deathPlayer.Count > 0)
            {
                for (int i = 0; i < deathPlayer.Count; i++)
                {
                    PlayerController playerCtrl = deathPlayer[i];
                    if (playerCtrl == null)
                        continue;

                    if (playerCtrl.isMain == false)
                        continue;

                    countDownTime = GameData.bornCountDownTime;
                    Debug.Log("deathPlayer reBirth : " + playerCtrl.name);
                    playerCtrl.OnTryResurrection();
                }
            }
            
            hide();
            GameData.battleSceneManager.createOverBornBuff();
        }

        /// <summary>
        /// Clears the flag set when a revive opened the purchase panel.
        /// </summary>
        public void resetBornZhiFu() {
            bornZhiFu = false;
        }

        public override void show()
        {
            // While the battle-finish module is visible, the panel hides itself at once instead of
            // showing.
            if (BattleFinishMonoModule.instance.isShow)
            {
                immediatelyHide();
                return;
            }
            base.show();
            Debug.Log("show rebirth");
        }

        public override void hide()
        {
            base.hide();
        }

        public void resurrection(GameObject go = null)
        {
            if (BattleFinishMonoModule.instance.isShow) {
                return;
            } 

            show();

            // The statistics are read from the same GameObject as the controller, and their price
            // feeds both the label and the later payment check.
            characterController = go.GetComponent<PlayerController>();
            playerStatistics = characterController.GetComponent<PlayerBattleStatistics>();

            showDiamond(playerStatistics.ResurrectionDiamond);
            GuideManager.Instance.OnPlayerDeath();
        }

        public void showDiamond(int DiaNum)
        {
            _root.Lab_Str.text = "仅需" + DiaNum;
        }

        public PlayerController characterController {
            get { return _characterController; }
            set { _characterController = value; }
        }
    }
}
