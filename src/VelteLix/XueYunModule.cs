/*
 * Plays a short flash of the XueYun widget. It fades in over 0.3 s, starts a 0.3 s fade out 0.4 s
 * later, and hides 0.4 s after that. Calls that come too soon after the last start are refused.
 */
using UnityEngine;

namespace VelteLix
{
    public class XueYunModule : ModuleInterfaceNGUI
    {
		public XueYunModule()
		{
			init();
		}

		private static XueYunModule _instance;

		public static XueYunModule instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new XueYunModule();
				}
				return _instance;
			}
		}

		private XueYunView _root;

		private float _startTime = 0f;

		private void init()
		{
			initWindow("XueYunView");
			
            _root = (XueYunView)view;
			_root.layer = NUIInterface.PushMessageLayer;
			
			_root.XueYun.alpha = 0;
		}

		public bool play()
		{
			// A call less than 1 getTimer unit after the last start returns false and changes
			// nothing. For example, a flash started at 5.0 rejects a call at 5.6.
			if (getTimer() - _startTime < 1) 
			{
				return false;
			}
			show();
			
			_root.XueYun.alpha = 0;
			_startTime = getTimer();
			float time = 0.3f;
			TweenAlpha.Begin(_root.XueYun.gameObject, time, 1f);
			// The extra 0.1 gives the tween time to finish before the fade out starts.
			BatchManager.instance.addTask(null, alphaComplete, time + 0.1f);
			
			return true;
		}

		public override void show()
		{
			base.showNoSetCamera();
		}

		private void alphaComplete(Events evt)
		{
			float time = 0.3f;
			TweenAlpha.Begin(_root.XueYun.gameObject, time, 0f);
			BatchManager.instance.addTask(null, completeMethod, time + 0.1f, true);
		}

		private void completeMethod(Events evt)
		{
			hide();
		}

		public override void hide()
		{
			base.hide();
		}
    }
}
