/*
 * Runs a gift hub panel with a close button, a buy button for the slayer gift, and buttons that
 * switch to four other gift panels. Each switch hides this panel at once and shows or hides the
 * render-texture role preview. checkBtn hides gift buttons whose content the player already has
 * and shifts the remaining buttons left to close the gap. The slayer gift costs 140 diamonds. On
 * success it unlocks and selects a character, grants a gun and items, saves, and rebuilds the hero
 * display; otherwise it opens the diamond top-up.
 */
using UnityEngine;
using com.brimeFen.Events;

namespace VelteLix
{
    public class SlayerGiftModule: MonoModuleInterface
    {


        private Events _event;
        private SlayerGiftView _root;
        private GlobalPlayerInfo playerInfo;

        public SlayerGiftModule()
        {
        }

        private static SlayerGiftModule _instance = null;
        /// <summary>
        /// The lazy singleton fetches the module from ModuleManager and initialises it. OnDestroy
        /// clears it so the next access fetches again.
        /// </summary>
        public static SlayerGiftModule instance
        {
            get
            {
                if ((UnityEngine.Object)_instance== (UnityEngine.Object)null)
                {
                    _instance = (SlayerGiftModule)ModuleManager.getModule("SlayerGiftView", true);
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

            initWindow("SlayerGiftView");
            _root = (SlayerGiftView)view;
            _root.layer = MonoUIViewInterface<EventHandlerInterface>.MiddleLayer;
            monoInit();

            Debug.Log("SlayerGiftView start");

            return true;
        }

        private void monoInit()
        {
            // checkBtn runs once here, and again on every show through selfShow.
            checkBtn();
            _root.addEvent(_root.btn_CloseGain, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btn_BuySlayer,Events.MOUSE_CLICK, buySlayerGiftHandle);
            _root.addEvent(_root.Gift, Events.MOUSE_CLICK, showGiftPackgeView);
            _root.addEvent(_root.WenNiGift, Events.MOUSE_CLICK, showWenNiGiftView);
            _root.addEvent(_root.RechageGift, Events.MOUSE_CLICK, showRechageGiftView);
            _root.addEvent(_root.LolitaGift, Events.MOUSE_CLICK, showLolitaGiftView);
            
        }
        
        private void closeClick(Events evt)
        {
            hide();
            CommonFunction.HideRenderTextureRole();

            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
            // When isGiftTask is false, closing also shows the ChongZhiFanLiView module, if
            // ModuleManager has it.
            if (!PlayerStoreData.Instance.isGiftTask)
            {
                MonoModuleInterface alert = ModuleManager.instance.getMonoModule("ChongZhiFanLiView");
                if (alert != null)
                {
                    alert.show();
                }
            }
        }


        private void showGiftPackgeView(Events evt)
        {
            // Each gift-panel switch hides this view immediately rather than animating it, then
            // shows the target module immediately.
            immediatelyHide();
            CommonFunction.HideRenderTextureRole();
            GiftTaskModule.instance.immediatelyShow();
        }

        private void showWenNiGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.ShowRenderTextureRole(4, 52, true);
            WenNiGiftModule.instance.immediatelyShow();
        }

        private void showRechageGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.HideRenderTextureRole();
            FirstChongZhiModule.instance.immediatelyShow();
        }

        private void showLolitaGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.ShowRenderTextureRole(2,41,true);
            LolitaGiftModule.instance.immediatelyShow();
        }

        private void buySlayerGiftHandle(Events evt)
        {
            buySlayerGift();
        }

        public void buySlayerGift() {
            Debug.Log("调用购买杀戮者支付接口~");
            // Needs at least 140 diamonds. On a shortfall, BuyType.SlayerGift is stored in
            // GameData.buyTypeGlobal before the diamond top-up opens.
            if (PlayerStoreData.Instance.Diamond >= 140)
            {
                giveSlayerGift();
            }
            else
            {
                GameData.buyTypeGlobal = BuyType.SlayerGift;
                CommonFunction.buyMoney(true);
            }
        }

        private void giveSlayerGift() {
            Debug.Log("购买成功杀戮者礼包后回调~");
            // Max(1, 140) is simply 140.
            PlayerStoreData.Instance.Diamond -= Mathf.Max(1, 140);
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"));

            // Counter is told about id 3, while the lock flag is cleared on charData index 2.
            // Character id 3 is also the one selected below.
            Counter.OnUnlockChar(3); 
            PlayerStoreData.Instance.charData[2].isLocked = false;
            PlayerStoreData.Instance.SaveData();
            PlayerStoreData.Instance.BuyGun(31);
            PlayerStoreData.Instance.BuyItem(2007, 5);
            PlayerStoreData.Instance.selectedCharID = 3;
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 31;
            GameObject mp = CommonFunction.getMainPlayer(true);
            // The existing main player goes back to the pool only when lastLevelName is non-empty
            // and is not SelectHero.
            if (mp != null && GlobalPlayerInfo.instance.lastLevelName != "" && GlobalPlayerInfo.instance.lastLevelName != "SelectHero") {
                GamePool.despawn(mp);
            }
            // Saved a second time so that the gun and character selection made after the first
            // save are also stored.
            PlayerStoreData.Instance.SaveData();
            hide();

            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }

            // Rebuilds the hero display for the newly selected character 3.
            SelectHeroModule.instance.initShowHero(PlayerStoreData.Instance.selectedCharID);
        }


        private void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }
      

        private void errorInfo(){
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorDesc"), true, false, true);
        }

        /// <summary>
        /// Scans gunPack for guns 52, 31 and 41. Each of four checks hides one button, then moves
        /// every button to its right 135 units left. The order is RechageGift, WenNiGift,
        /// SlayerGift, LolitaGift, Gift. For example, hiding both RechageGift and SlayerGift moves
        /// LolitaGift and Gift 270 left.
        /// </summary>
        public void checkBtn()
        {
            bool hasWenNi = false;
            bool hasGarry = false;
            bool hasLolita = false;
            var clist = PlayerStoreData.Instance.gunPack;
            for (int i = 0; i < clist.Count; i++)
            {
                if (clist[i].id == 52)
                {
                    hasWenNi = true;
                }
                if (clist[i].id == 31)
                {
                    hasGarry = true;
                }
                if (clist[i].id == 41)
                {
                    hasLolita = true;
                }
            }
            // The activeSelf check makes each hide and shift happen only once, however often
            // checkBtn runs.
            if (PlayerStoreData.Instance.ShouChongGiftType == 2&& _root.RechageGift.gameObject.activeSelf)
            {
                _root.RechageGift.gameObject.SetActive(false);
                _root.WenNiGift.transform.localPosition = new Vector3(_root.WenNiGift.transform.localPosition.x - 135, _root.WenNiGift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);

            }

            // WenNiGift is hidden when charData[3] is unlocked and gun 52 is owned. SlayerGift and
            // LolitaGift follow the same pattern with charData[2] and gun 31, and charData[1] and
            // gun 41.
            if (!PlayerStoreData.Instance.charData[3].isLocked && hasWenNi && _root.WenNiGift.gameObject.activeSelf)
            {
                _root.WenNiGift.gameObject.SetActive(false);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);

            }
            if (!PlayerStoreData.Instance.charData[2].isLocked && hasGarry && _root.SlayerGift.gameObject.activeSelf)
            {
                _root.SlayerGift.gameObject.SetActive(false);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
            if (!PlayerStoreData.Instance.charData[1].isLocked && hasLolita && _root.LolitaGift.gameObject.activeSelf)
            {
                _root.LolitaGift.gameObject.SetActive(false);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
        }
        public override void show()
        {
            base.show();
            selfShow();
        }

        public override void immediatelyShow()
        {
            base.immediatelyShow();
            selfShow();
        }

        private void selfShow()
        {
            // checkBtn reads _root, so it runs only after init has assigned the view.
            if (_root != null)
            {
                checkBtn();
            }
        }

        public override void hide()
        {
            base.hide();
        }
    }
}
