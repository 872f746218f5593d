using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Message bar that slides in from the top, with its effect and line containers.
	/// </summary>
	public class PushMessageView : MonoUIInterface
	{
		public PushMessageView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "TopContainer&LineContainer&EffectContainer&MessageLabel";
			_windowName = "PushMessageView";
			init();
		}

		public GameObject TopContainer;
		public GameObject LineContainer;
		public GameObject EffectContainer;
		public UILabel MessageLabel;
	}
}
