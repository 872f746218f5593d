/*
 * Drives a popup that may only appear in the SelectHero scene and offers cancel and confirm
 * buttons. Confirm asks the event handler to check the hero gift panel, then closes. Cancel closes
 * with a flag set. Closing hides the view and waits for VIEW_HIDE_COMPLETE; hideComplete then
 * re-enables rotation and, if the flag is set and a gift is available, opens the gift bag at most
 * once through GameData.recvGiftWin.
 */
using System;
using UnityEngine;
using com.brimeFen.Events;

namespace VelteLix {
    public class ChongZhiFanLiModule : MonoModuleInterface {
        private Events _event;
        private ChongZhiFanLiView _root;
        private bool _alertDaySign;
        public ChongZhiFanLiModule()
        {
        }
    
        private static ChongZhiFanLiModule _instance = null;
        public static ChongZhiFanLiModule instance
        {
            get
            {
                // Unity's null equality also catches a destroyed instance, which triggers a fresh
                // fetch and init.
                if ((UnityEngine.Object)_instance== (UnityEngine.Object)null)
                {
                    _instance = (ChongZhiFanLiModule)ModuleManager.getModule("ChongZhiFanLiView");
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
    
            initWindow("ChongZhiFanLiView");
            _root = (ChongZhiFanLiView)view;
            _root.layer = MonoUIViewInterface<EventHandlerInterface>.MiddleLayer;
            monoInit();

            Debug.Log("ChongZhiFanLiModule start");
    
            return true;
        }
    
        private void monoInit()
        {
            _root.addEvent(_root.ImgCannel, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.ImgSure, Events.MOUSE_CLICK, goToMoneyClick);
        }
        
        private void closeClick(Events evt)
        {
            CloseChongZhiFanLi(true);
        }


        private void goToMoneyClick(Events evt)
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.checkAlertHeroGiftPanel(false);
            }
            CloseChongZhiFanLi(false);
            
        }

        /// <summary>
        /// The flag is stored here and read only in hideComplete once the hide finishes.
        /// </summary>
        public void CloseChongZhiFanLi(bool alertDaySign = false)
        {
            hide();

            _alertDaySign = alertDaySign;
            addEventListener(Events.VIEW_HIDE_COMPLETE, hideComplete);
        }

        private void hideComplete(Events evt)
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
            // All four checks must pass. This module only ever sets recvGiftWin, so after one
            // gift-bag opening later closes skip it.
            if (_alertDaySign && PlayerStoreData.Instance.checkGetGift() 
                && GameData.eventHandleFunction!=null && !GameData.recvGiftWin)
            {
                GameData.eventHandleFunction.GiftBagClick();
                GameData.recvGiftWin = true;
            }
        }
        

    
        public override void show()
        {
            // In any other scene a show request hides the view immediately.
            if (Application.loadedLevelName != "SelectHero")
            {
                immediatelyHide();
                return;
            }
            base.show();
        }
    
        public override void hide()
        {
            base.hide();
        }
    }
}
