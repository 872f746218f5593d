using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Weapon piece window.
	/// </summary>
	public class WuQiPianView : NUIInterface
	{
		public WuQiPianView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "";
			_windowName = "WuQiPianView";
			init();
		}
	}
}
