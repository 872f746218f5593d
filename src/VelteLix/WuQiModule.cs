/*
 * A singleton wrapper for the WuQiPianView window. It is placed on the bottom layer and shown
 * through showNoSetCamera instead of base.show.
 */
using UnityEngine;

namespace VelteLix
{
	public class WuQiModule : ModuleInterfaceNGUI
	{
		private WuQiPianView _root;

		private static WuQiModule _instance;

		public WuQiModule()
		{
			init();
		}

		public static WuQiModule instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new WuQiModule();
				}
				return _instance;
			}
		}

		private void init()
		{
			initWindow("WuQiPianView");
            _root = (WuQiPianView)view;
            _root.layer = NUIInterface.BottomLayer;
            
		}

	    public override void show()
	    {
	        base.showNoSetCamera();
	    }

	    public override void hide()
		{
			base.hide();
		}
	}

	
}
