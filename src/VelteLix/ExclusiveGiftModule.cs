/*
 * Shows a gift dialog whose Sure button grants five each of items 2002 and 2003 plus 500 gold. The
 * grant needs GameData.PTDesc to equal the "ThreeSixty" script text, a reachable network, local
 * time passing TimeUtil's check, and a stored grant time that CommonFunction.CheckCommonDate does
 * not flag. When GameData.isNormalLogin is set, it calls doSdkLogin on the current Android
 * activity and stops there instead.
 */
using UnityEngine;

namespace VelteLix
{
	public class ExclusiveGiftModule : MonoModuleInterface
	{
		Events _event;
		ExclusiveGiftView _root;
		GlobalPlayerInfo playerInfo;

		private static ExclusiveGiftModule _instance = null;
		public static ExclusiveGiftModule instance
		{
			get{
				if (_instance == null) {
					_instance = ModuleManager.getModule ("ExclusiveGiftView", true) as ExclusiveGiftModule;
					_instance.init ();
				} return _instance;
			}
		}
		
		void Start ()
		{
			init ();
		}
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			_instance = null;
		}
		
		protected override bool init ()
		{
			if (!base.init ())
				return false;
			initWindow ("ExclusiveGiftView");
			_root = (ExclusiveGiftView)view;
			_root.layer = MonoUIInterface.MiddleLayer;

            _root.addEvent(_root.btn_CloseGain, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.ImgSure, Events.MOUSE_CLICK, GetExclusiveGift);
			Debug.Log ("ExclusiveGiftModule start");
			return true;
		}

		void closeClick (Events evt)
		{
            hide();
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
		}

		public void GetExclusiveGift (Events evt)
		{
            Debug.Log("GetExclusiveGift ~~~~~~~~~~~~~~");
            // Any other platform description returns silently, with no message.
            if (GameData.PTDesc != StaticGameScripts.GetSceneScript("PTName").GetScript("ThreeSixty"))
            {
                return;
            }
            if (Application.internetReachability == NetworkReachability.NotReachable) {
				CommonFunction.pushMessage (StaticGameScripts.GetSceneScript("MainMenu").GetScript("NoNetTiShi"), true, false, true);
				return ;
			}
			if (GameData.isNormalLogin) {
                Debug.Log("GetExclusiveGift login~");
                // The using blocks dispose the Java class and activity references after the call.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("doSdkLogin", "1");
                    }
                }
				return;
			}

			if (!TimeUtil.LocalTimeIsRight ()) {
				CommonFunction.pushMessage (StaticGameScripts.GetSceneScript("MainMenu").GetScript("TimeErrorMsg"), true, false, true);
				return ;
			}
			// Refuses a second grant while the stored grant time passes
			// CommonFunction.CheckCommonDate.
			if (CommonFunction.CheckCommonDate (PlayerStoreData.Instance.threeSixtyGiftGetTime)) {
				CommonFunction.pushMessage (StaticGameScripts.GetSceneScript("MainMenu").GetScript("tommorGiftGetMsg"), true, false, true);				
				return ;
			}
			// The stored time comes from the internet time client, not the device clock, and is
			// written before the items are granted.
			PlayerStoreData.Instance.threeSixtyGiftGetTime = NetTime.NTPTimeClient.GetInternetTime ().ToString ();
			PlayerStoreData.Instance.BuyItem (2002, 5);
			PlayerStoreData.Instance.BuyItem (2003, 5);
			// Mathf.Max(1, 500) always gives 500.
			PlayerStoreData.Instance.gold += Mathf.Max(1, 500);
			SelectHeroModule.instance.ShowGoldDFILevel ();
			hide ();
			if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
			// Saving comes last, after the dialog is hidden and rotation is re-enabled.
			PlayerStoreData.Instance.SaveData ();
		}

		public override void show ()
		{
			base.show ();
		}
		
		public override void hide ()
		{
			base.hide ();
		}
	}
}
