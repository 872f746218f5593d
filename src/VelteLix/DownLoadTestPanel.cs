using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Scene package download window.
	/// </summary>
	public class DownLoadTestPanel : MonoUIInterface
	{
		public DownLoadTestPanel()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "btnClose";
			_windowName = "DownLoadTestPanel";
			init();
		}

		public UIButton btnClose;
	}
}
