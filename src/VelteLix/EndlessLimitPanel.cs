using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Tells that endless mode is locked.
	/// </summary>
	public class EndlessLimitPanel : MonoUIInterface
	{
		public EndlessLimitPanel()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "btnSure&btnClose";
			_windowName = "EndlessLimitPanel";
			init();
		}

		public UIButton btnSure;
		public UIButton btnClose;
	}
}
