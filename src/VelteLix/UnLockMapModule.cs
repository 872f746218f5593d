/*
 * Shows a confirm dialog on the alert layer for unlocking a map with diamonds. PopUnLockScenePanel
 * stores the map id and the LevelClick caller, fills the text and shows the dialog. show attaches
 * the yes and no handlers and hide detaches them, so the buttons respond only while the dialog is
 * visible. Confirming hides the dialog and calls back UnlockClickMap.
 */
using UnityEngine;

namespace VelteLix{
	public class UnLockMapModule : MonoModuleInterface {
	  	UnLockMapView _root;
	  	private int _unlockMapID;
		private LevelClick _levelClick;
		private int _needDiamond;
	  	
		private static UnLockMapModule _instance = null;
		/// <summary>
		/// 获取单例的引用
		/// </summary>
		/// <value>
		/// The instance.
		/// </value>
		public static UnLockMapModule instance {
			get{
				if(_instance == null) {
					_instance = ModuleManager.getModule("UnLockMapView", true) as UnLockMapModule;
					_instance.init();
				}
				return _instance;
			}
		}
		
		#region life method
		
		private void Start()
		{
			init();
		}
		
		protected override bool init()
		{
			if (!base.init()) {
					return false;
			}
			
			initWindow("UnLockMapView");
			_root = (UnLockMapView)view;
			_root.layer = MonoUIInterface.AlertLayer;
			
			return true;
		}
		
		#endregion
		
		#region event handle

		/// <summary>
		/// 取消解锁
		/// </summary>
		/// <param name="evt"></param>
		private void noBtnClick(Events evt)
		{
		    hide();
		}
		 
		/// <summary>
		/// 确定解锁地图
		/// </summary>
		/// <param name="evt"></param>
		private void yesBtnClick(Events evt)
		{
		    hide();
						// The callback needs a caller and a positive map id; otherwise confirming
						// only closes the dialog.
						if(_levelClick!=null&&_unlockMapID>0){
							_levelClick.UnlockClickMap(_unlockMapID);
						}
		}
		
		#endregion
		
		#region framework method
		
		public override void show(){
			base.show();
			_root.addEvent(_root.NoButton, Events.MOUSE_CLICK, noBtnClick);
			_root.addEvent(_root.YesButton, Events.MOUSE_CLICK, yesBtnClick);
		}
		public override void hide()
		{
			base.hide();
			_root.removeEvent(_root.NoButton, Events.MOUSE_CLICK,noBtnClick);
			_root.removeEvent(_root.YesButton, Events.MOUSE_CLICK, yesBtnClick);
		}
		#endregion
		/// <summary>
		/// 弹出解锁地图面板
		/// </summary>
		/// <param name="unlockMapID"></param>
		public void PopUnLockScenePanel(int unlockMapID,LevelClick levelClick,int needDiamond){
			// The alert text comes from the localized "StarUnlockAlert" entry of the "SelectLevel"
			// script; the diamond cost is shown as a plain number.
			_root.AlertText.text=StaticGameScripts.GetSceneScript("SelectLevel").GetScript("StarUnlockAlert");
			_root.DiamondCountLabel.text=needDiamond+"";
			_unlockMapID=unlockMapID;
			_levelClick=levelClick;
			_needDiamond=needDiamond;
			show();
		}
	}
}
