/*
 * Runs a code-redemption dialog: Cancel closes it and re-enables hero rotation, and Sure checks
 * the typed code. A code is accepted only if it has exactly eight characters after trimming, the
 * player has not redeemed before, and it equals a number in StaticGameData.DuiHuanMaNums. A match
 * grants 3000 gold, 5 diamonds and 15 of item 2002, saves, hides the redeem button on the hero
 * screen and despawns this object. Any other input shows an error message.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	public class DuiHuanMaModule : MonoModuleInterface
	{
		Events _event;
		DuiHuanMaView _root;
		GlobalPlayerInfo playerInfo;
		
		private static DuiHuanMaModule _instance = null;
		public static DuiHuanMaModule instance
		{
			get{
				if (_instance == null) {
					_instance = ModuleManager.getModule ("DuiHuanMaView", true) as DuiHuanMaModule;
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
			initWindow ("DuiHuanMaView");
			_root = (DuiHuanMaView)view;
			_root.layer = MonoUIInterface.MiddleLayer;
			monoInit ();
			Debug.Log ("DuiHuanMaModule start");
			return true;
		}

		private void monoInit ()
		{
			// Registers this module as the view of RankListManager.
			RankListManager.instance.setView (this);
			playerInfo = GlobalPlayerInfo.instance;

			_root.ImgSure.GetComponentInChildren<UILabel> ().text = StaticGameScripts.GetSceneScript ("MainMenu").GetScript("Sure");
			_root.ImgCannel.GetComponentInChildren<UILabel> ().text =  StaticGameScripts.GetSceneScript ("MainMenu").GetScript("Cancel");

 			_root.addEvent (_root.ImgCannel, Events.MOUSE_CLICK, closeClick);
			_root.addEvent (_root.ImgSure, Events.MOUSE_CLICK, addPlayerNameClick);
		}
		
		void closeClick (Events evt)
		{
			hide();
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
		}


		void addPlayerNameClick (Events evt)
		{
			string userInput = string.Empty;
			userInput = _root.DuiHuanMaText.text.Trim();
            // Length is checked before the redeemed flag, so a wrong-length code shows the generic
            // error even to a player who already redeemed.
            if (userInput.Length != 8)
            {
                errorInfo();
                return;
            }
            if (PlayerStoreData.Instance.haveDuiHuanGift)
            {
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorOne"), true, false, true);
                return;
            }
			List<DuiHuaMaData> list = StaticGameData.DuiHuanMaNums;
			if (list != null) {
				foreach (DuiHuaMaData data in list)
				{
					if (data.number == userInput) {
						// The flag is set whichever code matched, so any later code is refused.
						PlayerStoreData.Instance.haveDuiHuanGift = true;
						PlayerStoreData.Instance.Gold +=3000;
						PlayerStoreData.Instance.Diamond +=5;
						// Adds 15 to an existing stack of item 2002, or buys 15 when the player
						// has none.
						if (PlayerStoreData.Instance.HasItem(2002))
						{
							PlayerStoreData.Instance.GetItem(2002).number +=15;			
						}
						else {
							PlayerStoreData.Instance.BuyItem( 2002, 15);
						}
						PlayerStoreData.Instance.SaveData();
						SelectHeroModule.instance.hideDuiHuanMaBtn();
						CommonFunction.ShowSuccess (StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaSuccess"), true);
                        GoWorkRotateHero();
						// The object goes back to the pool instead of being hidden through hide().
						GamePool.despawn (this.gameObject);	
						return ;
					}
				}
			}
			errorInfo ();
		}

        private void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

		private void errorInfo ()
		{
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorDesc"), true, false, true);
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
