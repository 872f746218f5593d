/*
 * Runs the hero gift selector. The panel buys one hero bundle for 340 diamonds and switches to the
 * other gift panels. checkBtn hides the tabs for offers the player already owns and slides the
 * remaining tabs left to close the gaps, and each show and immediatelyShow reruns it. The
 * singleton is created lazily through ModuleManager. Closing turns hero rotation back on and,
 * unless isGiftTask is set, opens the recharge rebate view.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix {
    public class WenNiGiftModule : MonoModuleInterface {
		private Events _event = null;
		static private WenNiGiftModule _instance = null;
		private WenNiGiftView _root;
        private GlobalPlayerInfo playerInfo;

        private bool isLevelViewEnter = false;
        /// <summary>
        /// Set by YiJiaoGiftModule after it opens this panel; nothing in this file reads it.
        /// </summary>
        public bool IsLevelViewEnter
        {
            get {
                return isLevelViewEnter;
            }
            set {
                isLevelViewEnter = value;
            }
        }


		/// <summary>
		/// Fetched from ModuleManager and initialised on first access; OnDestroy resets it so the
		/// next access fetches it again.
		/// </summary>
		public static WenNiGiftModule instance {
			get {
				if(_instance == null) {
					_instance = ModuleManager.getModule("WenNiGiftView", true) as WenNiGiftModule;
					_instance.init();
				}
				return _instance;
			}
		}

		void Start() {
			init();
		}
		
		protected override void OnDestroy() {
			base.OnDestroy();
			_instance = null;
		}
		
		protected override bool init() {
			if(!base.init()) {
				return false;
			}
			
			initWindow("WenNiGiftView");
			_root = (WenNiGiftView)view;
			_root.layer = MonoUIInterface.MiddleLayer;
            monoInit();
            Debug.Log("WenNiGiftView start");
			return true;
		}

        private void monoInit()
        {
            // checkBtn runs before the handlers are added, so the tab layout is settled during
            // init.
            checkBtn();
            _root.addEvent(_root.btn_CloseGain, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btn_BuyWenni, Events.MOUSE_CLICK, buyWenNiGiftPanel);

            _root.addEvent(_root.Gift, Events.MOUSE_CLICK, showGiftPackgeView);
            _root.addEvent(_root.RechageGift, Events.MOUSE_CLICK, showRechageGiftView);
            _root.addEvent(_root.SlayerGift, Events.MOUSE_CLICK, showSlayerGiftView);
            _root.addEvent(_root.LolitaGift, Events.MOUSE_CLICK, showLolitaGiftView);
        }

		//关闭界面
		private void closeClick( Events evt ){
			hide();
            // Besides hiding, closing removes the role preview and turns hero rotation back on
            // when an event handler is registered.
            CommonFunction.HideRenderTextureRole();
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
            if (!PlayerStoreData.Instance.isGiftTask)
            {
				MonoModuleInterface chongFanView = ModuleManager.instance.getMonoModule("ChongZhiFanLiView", true);
				if (chongFanView != null)
					chongFanView.show();
            }
		}

        /// <summary>
        /// Each tab handler swaps panels with immediatelyHide and immediatelyShow. The gift and
        /// recharge tabs clear the role preview, while the Slayer and Lolita tabs show a preview
        /// with their own arguments, (3, 31) and (2, 41).
        /// </summary>
        private void showGiftPackgeView(Events evt)
        {
            immediatelyHide();
            CommonFunction.HideRenderTextureRole();
            GiftTaskModule.instance.immediatelyShow();
        }


        private void showRechageGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.HideRenderTextureRole();
            FirstChongZhiModule.instance.immediatelyShow();
        }

        private void showSlayerGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.ShowRenderTextureRole(3, 31, true);
            SlayerGiftModule.instance.immediatelyShow();
        }

        private void showLolitaGiftView(Events evt)
        {
            immediatelyHide();
            CommonFunction.ShowRenderTextureRole(2, 41, true);
            LolitaGiftModule.instance.immediatelyShow();
        }

        private void buyWenNiGiftPanel(Events evt)
        {
            buyWenNiGift();
        }

        /// <summary>
        /// Public so it can be called outside the button. With 340 diamonds or more the bundle is
        /// given at once; otherwise buyTypeGlobal is set to WenNiGift and the diamond purchase flow
        /// opens.
        /// </summary>
        public void buyWenNiGift()
        {
            Debug.Log("调用购买温妮支付接口~");
            if (PlayerStoreData.Instance.Diamond >= 340)
            {
                giveWenNiGift();
            }
            else
            {
                GameData.buyTypeGlobal = BuyType.WenNiGift;
                CommonFunction.buyMoney(true);
            }
        }

        private void giveWenNiGift()
        {
            Debug.Log("购买成功温妮礼包后回调~" + GlobalPlayerInfo.instance.lastLevelName + "        " + GlobalPlayerInfo.instance.nextLevelName);
            // Mathf.Max(1, 340) is always 340, matching the amount checked in buyWenNiGift.
            PlayerStoreData.Instance.Diamond -= Mathf.Max(1, 340);
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"), true);
            Counter.OnUnlockChar(4);
			// Unlocks charData index 3, while Counter and selectedCharID use 4, so here the list
			// index is the id minus one.
			PlayerStoreData.Instance.charData[3].isLocked = false;
            PlayerStoreData.Instance.SaveData();
            PlayerStoreData.Instance.BuyGun(52);
			PlayerStoreData.Instance.BuyItem(2007,5);
            // The hero is switched to id 4 and gun 52 is equipped before the old player is
            // despawned and the hero view refreshed.
            PlayerStoreData.Instance.selectedCharID = 4;
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 52;
            GameObject curPlayer = CommonFunction.getMainPlayer(true);

            // The current player object goes back to GamePool only when lastLevelName is set and
            // is not SelectHero.
            if (curPlayer != null && GlobalPlayerInfo.instance.lastLevelName != string.Empty && GlobalPlayerInfo.instance.lastLevelName != "SelectHero")
            {
                GamePool.despawn(curPlayer);
            }
            // Saved a second time so the selection and equipped gun, set after the first save, are
            // stored.
            PlayerStoreData.Instance.SaveData();
            hide();

            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }

            // Rebuilds the hero view for the newly selected id.
            SelectHeroModule.instance.initShowHero(PlayerStoreData.Instance.selectedCharID);
        }


        private void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }

        }


        private void errorInfo()
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorDesc"), true,false);
        }

         //检查按钮
        public void checkBtn()
        {
            // Scans gunPack once for gun ids 52, 31 and 41; each tab below hides only when its gun
            // is owned and its charData entry is unlocked.
            bool haveAssn = false;
            bool haveSlayer = false;
			bool haveLolita = false;
            List<CharacterArmData> gunModel = PlayerStoreData.Instance.gunPack;
            for (int i = 0; i < gunModel.Count; i++)
            {
                if (gunModel[i].id == 52)
                {
                    haveAssn = true;
                }

                if (gunModel[i].id == 31)
                {
                    haveSlayer = true;
                }
				
                if (gunModel[i].id == 41)
                {
                    haveLolita= true;
                }
            }

            // Each hidden tab shifts every tab to its right 135 units left. For example, hiding
            // both RechageGift and WenNiGift moves SlayerGift and Gift 270 left.
            if (PlayerStoreData.Instance.ShouChongGiftType == 2 && _root.RechageGift.gameObject.activeSelf)
            {
                _root.RechageGift.gameObject.SetActive(false);
                _root.WenNiGift.transform.localPosition = new Vector3(_root.WenNiGift.transform.localPosition.x - 135, _root.WenNiGift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }

            // The activeSelf tests keep a rerun of checkBtn on each show from shifting the tabs
            // again, since an already hidden tab is skipped.
            if (!PlayerStoreData.Instance.charData[3].isLocked && haveAssn && _root.WenNiGift.gameObject.activeSelf)
            {
                _root.WenNiGift.gameObject.SetActive(false);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }

            if (!PlayerStoreData.Instance.charData[2].isLocked && haveSlayer && _root.SlayerGift.gameObject.activeSelf)
            {
                _root.SlayerGift.gameObject.SetActive(false);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }

            if (!PlayerStoreData.Instance.charData[1].isLocked && haveLolita && _root.LolitaGift.gameObject.activeSelf)
            {
                _root.LolitaGift.gameObject.SetActive(false);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
        }

		public override void show()	{
			base.show();
            selfShow();
		}

        /// <summary>
        /// Both show paths end in selfShow, so the tab layout reflects purchases made since the
        /// last showing.
        /// </summary>
        public override void immediatelyShow()	{
            base.immediatelyShow();
            selfShow();
		}

        private void selfShow()
        {
            // _root is set in init, so checkBtn is skipped if show runs before init.
            if (_root != null)
            {
                checkBtn();
            }
        }

		public override void hide()	{
			base.hide();
		}
	}
}
