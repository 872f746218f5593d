/*
 * Gift-pack hub panel. Init registers the click handlers, and checkBtn, run again on every show,
 * hides offers the player already owns and slides the remaining buttons along. The four gift
 * buttons hide this panel immediately and open another gift module, setting or clearing the
 * render-texture role as they go. Buying the Lolita pack pays from Gold when the balance covers
 * it; otherwise the money-purchase flow starts, tagged with BuyType.LolitaGift. giveLolitaGift
 * grants the package contents, switches the selected character and weapon, saves, and rebuilds the
 * hero preview.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteLix
{
    public class LolitaGiftModule : MonoModuleInterface
    {
        private Events _event;
        private LolitaGiftView _root;
        private GlobalPlayerInfo playerInfo;

        #region unity function

        public LolitaGiftModule()
        {

        }

        private static LolitaGiftModule _instance = null;
        /// <summary>
        /// Cached instance, fetched from ModuleManager under "LolitaGiftView" and initialized on
        /// first access; OnDestroy clears it.
        /// </summary>
        public static LolitaGiftModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("LolitaGiftView", true) as LolitaGiftModule;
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

            initWindow("LolitaGiftView");
            _root = view as LolitaGiftView;
            _root.layer = MonoUIInterface.TopLayer;
            monoInit();

            Debug.Log("LolitaGiftView start");
            return true;
        }

        void monoInit()
        {
            checkBtn();
            // btn_BuyLolita leads to buyLolitaGift, while the other gift buttons only swap panels.
            _root.addEvent(_root.btn_CloseGain, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btn_BuyLolita, Events.MOUSE_CLICK, buyLolitaGiftPanel);
            _root.addEvent(_root.Gift, Events.MOUSE_CLICK, showGiftPackgeView);
            _root.addEvent(_root.RechageGift, Events.MOUSE_CLICK, showRechageGiftView);
            _root.addEvent(_root.SlayerGift, Events.MOUSE_CLICK, showSlayerGiftView);
            _root.addEvent(_root.WenNiGift, Events.MOUSE_CLICK, showWenNiGiftView);
        }

        /// <summary>
        /// Closing hides the panel and preview role and re-enables hero rotation; unless isGiftTask
        /// is set, the ChongZhiFanLiView panel opens next.
        /// </summary>
        void closeClick(Events evt)
        {
            hide();
            CommonFunction.HideRenderTextureRole();
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
            if(!PlayerStoreData.Instance.isGiftTask)
            {
                MonoModuleInterface module = ModuleManager.instance.getMonoModule("ChongZhiFanLiView", true);
                if (module != null)
                {
                    module.show();
                }
            }
        }

        void showGiftPackgeView(Events evt)
        {
            // immediatelyHide is used so the next panel can appear at once instead of waiting for
            // a hide transition.
            immediatelyHide();
            CommonFunction.HideRenderTextureRole();
            GiftTaskModule.instance.immediatelyShow();
        }
        void showRechageGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.HideRenderTextureRole();
            FirstChongZhiModule.instance.immediatelyShow();
        }
        void showSlayerGiftView(Events evt)
        {
            immediatelyHide();
            // The arguments 3 and 31 here, and 4 and 52 below, reuse the gun ids that checkBtn
            // looks for.
            CommonFunction.ShowRenderTextureRole(3, 31, true, 0f);
            SlayerGiftModule.instance.immediatelyShow();
        }
        void showWenNiGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.ShowRenderTextureRole(4, 52, true, 0f);
            WenNiGiftModule.instance.immediatelyShow();
        }

        void buyLolitaGiftPanel(Events evt)
        {
            buyLolitaGift();
        }

        public void buyLolitaGift()
        {
            Debug.Log("调用购买萝莉萝莉支付接口~");
            // The pack costs 24800 Gold. With less, buyTypeGlobal tells the money-purchase flow
            // which package is being bought.
            if(PlayerStoreData.Instance.Gold >= 24800)
            {
                giveLolitaGift();
            }
            else
            {
                GameData.buyTypeGlobal = VelteLix.BuyType.LolitaGift;
                CommonFunction.buyMoney(false);
            }
        }
        void giveLolitaGift()
        {
            Debug.Log("购买成功萝莉礼包后回调~");
            // Math.Max(1, 24800) evaluates to 24800, the same amount tested in buyLolitaGift.
            PlayerStoreData.Instance.Gold -= System.Math.Max(1, 24800);
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"), true);
            // Unlocks charData entry 1, then adds gun 41 and five of item 2007, saving in between.
            Counter.OnUnlockChar(2);
            PlayerStoreData.Instance.charData[1].isLocked = false;
            PlayerStoreData.Instance.SaveData();
            PlayerStoreData.Instance.BuyGun(41);// 购买萝莉武器
            PlayerStoreData.Instance.BuyItem(2007, 5);

            PlayerStoreData.Instance.selectedCharID = 2;// 设置萝莉萝莉为当前角色
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 41;// 设置当前角色的武器为身上穿的武器

            // The current player object goes back to the pool only when a last level is recorded
            // and it is not "SelectHero".
            GameObject player = CommonFunction.getMainPlayer(true);
            if (player != null && GlobalPlayerInfo.instance.lastLevelName != string.Empty && GlobalPlayerInfo.instance.lastLevelName != "SelectHero")
            {
                GamePool.despawn(player);
            }
            // The second save persists the character and weapon selection made after the first
            // save.
            PlayerStoreData.Instance.SaveData();
            hide();
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
            // Rebuilds the hero preview for the newly selected character id.
            SelectHeroModule.instance.initShowHero(PlayerStoreData.Instance.selectedCharID);
        }
        /// <summary>
        /// Re-enables hero rotation when an event handler is registered, the same step closeClick
        /// performs.
        /// </summary>
        void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

        /// <summary>
        /// Pushes the localized "DuiHuanMaErrorDesc" message from the MainMenu script table.
        /// </summary>
        void errorInfo()
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorDesc"), true, false, true);
        }

        public void checkBtn()
        {
            bool wenni = false;
            bool kaiTi = false;
            bool lolita = false;

            // Records which of gun ids 52, 31 and 41 are in the gun pack.
            List<CharacterArmData> guns = PlayerStoreData.Instance.gunPack;
            for (int i = 0; i < guns.Count; i++)
            {
                if (guns[i].id == 52)
                {
                    wenni = true;
                }

                if(guns[i].id == 31)
                {
                    kaiTi = true;
                }

                if(guns[i].id == 41)
                {
                    lolita = true;
                }
            }

            // ShouChongGiftType 2 hides the recharge offer. Buttons follow the order RechageGift,
            // WenNiGift, SlayerGift, LolitaGift, Gift, and each hidden button moves every later
            // one 135 units along x. For example, hiding both the recharge and WenNi offers moves
            // Gift 270 units. The activeSelf checks stop a repeat call from shifting the buttons
            // again.
            if (PlayerStoreData.Instance.ShouChongGiftType == 2 && _root.RechageGift.gameObject.activeSelf)
            {
                _root.RechageGift.gameObject.SetActive(false);
                _root.WenNiGift.transform.localPosition = new Vector3(_root.WenNiGift.transform.localPosition.x - 135, _root.WenNiGift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }

            // A character offer is hidden only when its character entry is unlocked and its gun is
            // owned: entry 3 with gun 52, entry 2 with 31, and entry 1 with 41.
            if(!PlayerStoreData.Instance.charData[3].isLocked && wenni && _root.WenNiGift.gameObject.activeSelf)
            {
                _root.WenNiGift.gameObject.SetActive(false);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
            if (!PlayerStoreData.Instance.charData[2].isLocked && kaiTi && _root.SlayerGift.gameObject.activeSelf)
            {
                _root.SlayerGift.gameObject.SetActive(false);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
            if (!PlayerStoreData.Instance.charData[1].isLocked && lolita && _root.LolitaGift.gameObject.activeSelf)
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

        void selfShow()
        {
            // _root stays null until init runs, so showing before init skips the button check.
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
