using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Asks whether to unlock a map for diamonds.
	/// </summary>
	public class UnLockMapView : MonoUIInterface
	{
		public UnLockMapView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "AlertText&DiamondCountLabel&YesButton&NoButton";
			_windowName = "UnLockMapView";
			init();
		}

		public UILabel AlertText;
		public UILabel DiamondCountLabel;
		public UIButton YesButton;
		public UIButton NoButton;
	}
}
