/*
 * Drives the FirstChongZhiView window as a lazily created singleton: it loads the window, wires
 * the close, award and four gift buttons, and hides gift buttons that no longer apply. What the
 * award button does depends on PlayerStoreData.Instance.ShouChongGiftType: 0 opens the money
 * purchase panel, 1 claims the gift and 2 shows a message. Each gift button hides this window and
 * opens GiftTaskModule or one of three role gift modules; the role ones first call
 * ShowRenderTextureRole. checkBtn runs once in monoInit and again on every show or immediatelyShow
 * once _root is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	public class FirstChongZhiModule : MonoModuleInterface
	{
		private Events _event;
		/// <summary>
		/// The window's view, cast from this.view in init; it stays null until init has run, and
		/// selfShow checks for that before touching buttons.
		/// </summary>
		private FirstChongZhiView _root;
		private GlobalPlayerInfo playerInfo;
		
		#region singleton
		private static FirstChongZhiModule _instance = null;
		public static FirstChongZhiModule instance {
			get {
				if (_instance == null) {
					// The as-cast yields null if the module returned for FirstChongZhiView is of
					// another type.
					_instance = ModuleManager.getModule ("FirstChongZhiView", true) as FirstChongZhiModule;
					// init can be reached both from here and from Start; when base.init reports
					// false, the early return skips the window setup.
					_instance.init ();
				}
				return _instance;
			}
		}
		
		void Start ()
		{
			init ();
		}
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// Clearing the static makes the next instance access fetch and initialise a module
			// again instead of returning the destroyed one.
			_instance = null;
		}
		#endregion
		
		protected override bool init ()
		{
			if (!base.init ()) {
				return false;		
			}		
			// Order matters: initWindow must create the view before it is cast, and both the layer
			// setting and monoInit use that _root.
			initWindow ("FirstChongZhiView");
			_root = (FirstChongZhiView)this.view;
			_root.layer = MonoUIInterface.MiddleLayer;
			monoInit ();
            Debug.Log("FirstChongZhiView start");
			return true;
		}

		private void monoInit ()
		{
			// Runs the layout once before the handlers are attached, so the first display already
			// hides buttons that do not apply.
			checkBtn ();
			
			
			_root.addEvent (_root.Btn_ClosePanel, Events.MOUSE_CLICK, closeClick);
			_root.addEvent (_root.btn_Award, Events.MOUSE_CLICK, goToCharge);
			_root.addEvent (_root.Gift, Events.MOUSE_CLICK, showGiftPackgeView);
			_root.addEvent (_root.WenNiGift, Events.MOUSE_CLICK, showWenNiGiftView);
            _root.addEvent(_root.SlayerGift, Events.MOUSE_CLICK, showSlayerGiftView);
            _root.addEvent(_root.LolitaGift, Events.MOUSE_CLICK, showLolitaGiftView);

		}

		
		private void goToCharge (Events evt)
		{

			// Any ShouChongGiftType other than 0, 1 or 2 makes the click do nothing. Type 0 sets
			// buyTypeGlobal before opening the panel, so the purchase is tagged as ShouChongGift.
			if (PlayerStoreData.Instance.ShouChongGiftType == 0) {
				GameData.buyTypeGlobal = BuyType.ShouChongGift;
				CommonFunction.showMoneyPurchasePanel (true);

			} else if (PlayerStoreData.Instance.ShouChongGiftType == 1) {
				CommonFunction.GetShouChongGift ();
			} else if (PlayerStoreData.Instance.ShouChongGiftType == 2) {
				CommonFunction.pushMessage (StaticGameScripts.GetSceneScript ("MainMenu").GetScript ("HaveShouChong"), true, false, true);
				return;
			}
				
		}
		//显示礼包界面
		private void showGiftPackgeView (Events evt)
		{
			this.immediatelyHide ();
			GiftTaskModule.instance.immediatelyShow ();

		}


		//显示文妮礼包界面
		private void showWenNiGiftView (Events evt)
		{
			this.immediatelyHide ();
			// The second argument, 52, is the same gun id checkBtn looks for when deciding whether
			// to hide the WenNi button.
			CommonFunction.ShowRenderTextureRole (4, 52, true);
			WenNiGiftModule.instance.immediatelyShow ();

		}

       
        //屠戮天使
        private void showSlayerGiftView(Events evt)
        {
            this.immediatelyHide(); 
            // 31 matches the id checkBtn uses for the Slayer button.
            CommonFunction.ShowRenderTextureRole(3,31,true);
            SlayerGiftModule.instance.immediatelyShow();

        }

        //萝莉御座
        private void showLolitaGiftView(Events evt)
        {
            this.immediatelyHide();
            // 41 matches the id checkBtn uses for the Lolita button.
            CommonFunction.ShowRenderTextureRole(2, 41, true);
            LolitaGiftModule.instance.immediatelyShow();
        }


        private void closeClick(Events evt)
        {
            hide();
            // Besides hiding, turns scene rotation back on through GameData.eventHandleFunction
            // when one is set.
            GoWorkRotateHero();
        }


        /// <summary>
        /// 回主页是场景继续旋转
        /// </summary>
        private void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }

        }
		public void checkBtn ()
		{
			bool HaveWenNi = false;
            bool HaveSlayer = false;
            bool HaveLolita = false;
            List<CharacterArmData> datalist = PlayerStoreData.Instance.gunPack;
			// One pass over gunPack records whether ids 52, 31 and 41 are owned; duplicates only
			// set the same flag again, and an empty list leaves all three false.
			for (int i = 0; i < datalist.Count; i++) {
				if (datalist [i].id == 52) {
					HaveWenNi = true;
				}
                if (datalist[i].id == 31)
                    {
                    HaveSlayer = true;
                }
                if (datalist[i].id == 41)
                {
                    HaveLolita = true;
                }
            }

			// Buttons are tested in a fixed order: RechageGift, WenNiGift, SlayerGift, LolitaGift.
			// Hiding one moves every button to its right 135 left. Example: with type 2 and the
			// WenNi entry unlocked and owned, Slayer, Lolita and Gift each end 270 left of where
			// they started. The activeSelf checks stop repeated calls on each show from moving
			// buttons twice.
			if (PlayerStoreData.Instance.ShouChongGiftType == 2 && _root.RechageGift.gameObject.activeSelf) {

                _root.RechageGift.gameObject.SetActive(false);
                _root.WenNiGift.transform.localPosition = new Vector3(_root.WenNiGift.transform.localPosition.x-135, _root.WenNiGift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
			// charData index 3 pairs with the WenNi button, index 2 with Slayer and index 1 with
			// Lolita; a button hides only when that entry is unlocked and the matching id is
			// owned.
			if (PlayerStoreData.Instance.charData [3].isLocked == false && HaveWenNi && _root.WenNiGift.gameObject.activeSelf) {

				_root.WenNiGift.gameObject.SetActive (false);
                _root.SlayerGift.transform.localPosition = new Vector3(_root.SlayerGift.transform.localPosition.x - 135, _root.SlayerGift.transform.localPosition.y, _root.SlayerGift.transform.localPosition.z);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
             if (PlayerStoreData.Instance.charData[2].isLocked == false && HaveSlayer && _root.SlayerGift.gameObject.activeSelf)
            {

                _root.SlayerGift.gameObject.SetActive(false);
                _root.LolitaGift.transform.localPosition = new Vector3(_root.LolitaGift.transform.localPosition.x - 135, _root.LolitaGift.transform.localPosition.y, _root.LolitaGift.transform.localPosition.z);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }
            if (PlayerStoreData.Instance.charData[1].isLocked == false && HaveLolita && _root.LolitaGift.gameObject.activeSelf)
            {

                _root.LolitaGift.gameObject.SetActive(false);
                _root.Gift.transform.localPosition = new Vector3(_root.Gift.transform.localPosition.x - 135, _root.Gift.transform.localPosition.y, _root.WenNiGift.transform.localPosition.z);
            }

        }

		
		
		public override void show ()
		{
			
			base.show ();
			selfShow ();
		}
		
		public override void immediatelyShow ()
		{
			base.immediatelyShow ();
			selfShow ();
		}
		
		/// <summary>
		/// Skips the refresh when a show happens before init has set _root.
		/// </summary>
		private void selfShow ()
		{
			if (_root != null) {
				checkBtn ();
			} 
		}
		
		public override void hide ()
		{
			
			base.hide ();
		}
	}
}
