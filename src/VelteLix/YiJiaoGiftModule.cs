/*
 * Shows a gift panel whose one button grants a fixed item bundle. Each item id is either added to
 * the owned stack or bought, and the recharge flag is then saved. The panel then hands off to
 * WenNiGiftModule with the role preview shown and IsLevelViewEnter set. The singleton is created
 * lazily by ModuleManager and cleared in OnDestroy.
 */
using UnityEngine;

namespace VelteLix {
    public class YiJiaoGiftModule : MonoModuleInterface {
        private Events _event = null;
        static private YiJiaoGiftModule _instance = null;
        private OneJiaoGiftView _root;
        private GlobalPlayerInfo playerInfo;

        public static YiJiaoGiftModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("OneJiaoGiftView", true) as YiJiaoGiftModule;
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

            initWindow("OneJiaoGiftView");
            _root = (OneJiaoGiftView)view;
            _root.layer = MonoUIInterface.MiddleLayer;
            monoInit();
            Debug.Log("OneJiaoGiftView start");
            return true;
        }

        private void monoInit()
        {
            // Only btnRank is wired here, and it runs getNewPlayerGift.
            _root.addEvent(_root.btnRank, Events.MOUSE_CLICK, getNewPlayerGift);
        }

        private void closeClick(Events evt)
        {
            hide();
			// After closing, the recharge rebate view is shown if ModuleManager returns it.
			MonoModuleInterface chongFanView = ModuleManager.instance.getMonoModule("ChongZhiFanLiView", true);
			if (chongFanView != null)
				chongFanView.show();
        }

        private void getNewPlayerGift(Events evt)
        {
            Debug.Log("领取道具");
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"), true);
            // The id and count arrays are parallel and must stay the same length. For example,
            // item 2009 gets 2 added to its existing number, or is bought with count 2 when not
            // owned.
            int[] yiJiaoItemId = new int[] { 2001, 2002, 2009, 2010 };
            int[] yiJiaoItemCount = new int[] { 5, 5, 2, 2 };
            for (int i = 0; i < yiJiaoItemId.Length; i++)
            {
                if (PlayerStoreData.Instance.HasItem(yiJiaoItemId[i]))
                {
                    PlayerStoreData.Instance.GetItem(yiJiaoItemId[i]).number += yiJiaoItemCount[i];
                }
                else
                {
                    PlayerStoreData.Instance.BuyItem(yiJiaoItemId[i], yiJiaoItemCount[i]);
                }
            }

            // Saved after all item changes, so the flag and the new item counts are written in the
            // same save.
            PlayerStoreData.Instance.isYiJiaoRecharge = true;
			PlayerStoreData.Instance.SaveData();
			
            hide();
            CommonFunction.ShowRenderTextureRole(4, 52, true);
            WenNiGiftModule.instance.show();
            // The flag is set after show(); nothing in WenNiGiftModule's show path reads it.
            WenNiGiftModule.instance.IsLevelViewEnter = true;
        }


        private void errorInfo()
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorDesc"), true,false);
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
