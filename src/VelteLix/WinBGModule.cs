/*
 * A window background that fades in on show and out on hide over 0.2 s. A mouse-down on it hides
 * it when no showViewRoot is set or that root is inactive. Hiding waits for the fade through
 * BatchManager before calling base.hide.
 */
using UnityEngine;

namespace VelteLix
{
	public class WinBGModule : ModuleInterfaceNGUI
    {
        private WindowBGView _root;

        private GameObject _showViewRoot;

		private static WinBGModule _instance;

		public WinBGModule()
		{
			init();
		}

		public static WinBGModule instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new WinBGModule();
				}
				return _instance;
			}
		}

		private void init()
		{
			initWindow("WindowBGView");
            _root = (WindowBGView)view;
		    if (_root != null)
            {
				_root.addEvent(_root.WinBG, Events.MOUSE_DOWN, mouseDown);
            }
		}

        public GameObject showViewRoot
        {
            get { return _showViewRoot; }
            set { _showViewRoot = value; }
        }

	    private void mouseDown(Events evt)
	    {
	        // The background closes itself unless an active showViewRoot is set.
	        if (_showViewRoot != null && !_showViewRoot.activeSelf)
	        {
                hide();
	        }else if (_showViewRoot == null)
	        {
	            hide();
	        }
	    }

	    public GameObject root
		{
            get { return _root.gameObject; }
		}

		public override void show()
		{
            showNoSetCamera();
            _root.WinBG.alpha = 0;
			TweenAlpha.Begin(_root.WinBG.gameObject, 0.2f, 1f);
		}

		public override void hide()
		{
            _root.WinBG.alpha = 1;
			TweenAlpha.Begin(_root.WinBG.gameObject, 0.2f, 0f);
			// The 0.2 s delay matches the fade, so the window stays until it is fully transparent.
			BatchManager.instance.addTask(null, hideDelayComplete, 0.2f);
		}

		private void hideDelayComplete(Events evt)
		{
			base.hide();
		}
	}
}
