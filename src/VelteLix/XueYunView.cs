using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Red blood haze over the screen when the hero is hurt.
	/// </summary>
	public class XueYunView : NUIInterface
	{
		public XueYunView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "XueYun";
			_windowName = "XueYunView";
			init();
		}

		public UISprite XueYun;
	}
}
