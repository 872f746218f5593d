/*
 * Wraps the "DownLoadTestPanel" view as a lazily created module. The static instance getter
 * fetches it from ModuleManager and initialises it, and OnDestroy clears that reference. Init puts
 * the view one layer above the middle layer and hooks its close button to hide the panel.
 */
using UnityEngine;

namespace VelteLix 
{
		public class DownLoadMonoModule : MonoModuleInterface
		{
				Events _event;
				DownLoadTestPanel _root;

				BattleSceneManager sceneManager;

				/// <summary>
				/// Fetched from SceneTalkManager whenever the cache is null or points to a
				/// destroyed Unity object, since Unity's bool test treats both as false.
				/// </summary>
				BattleSceneManager SceneManager {
						get {
								if (!sceneManager) {
										sceneManager = SceneTalkManager.instance.battleSceneManager;
								}
								return sceneManager;
						}
				}

				private static DownLoadMonoModule _instance = null;
				public static DownLoadMonoModule instance {
						get {
								if (_instance == null) {
										_instance = ModuleManager.getModule ("DownLoadTestPanel", true) as DownLoadMonoModule;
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
						_instance = null;
				}

			protected override bool init ()
			{	
					if(!base.init())
					return false;
					initWindow ("DownLoadTestPanel");
					_root = (DownLoadTestPanel)view;
					_root.layer = MonoUIInterface.MiddleLayer + 1;

					_root.addEvent(_root.btnClose,Events.MOUSE_CLICK,new Dispatcher.Method(closeClick));

					return true;
			}

			void closeClick (Events evt)
			{
					Debug.Log("close click");
					hide();
			}

			public override void show ()
			{
					Debug.Log ("Show DownLoadTestPanel");
					base.show ();
			}
			
			public override void hide ()
			{
					base.hide ();
				
			}
		}
}
