using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Shared dimmed background behind windows.
	/// </summary>
	public class WindowBGView : NUIInterface
	{
		public WindowBGView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "WinBG";
			_windowName = "WindowBGView";
			init();
		}

		public UISprite WinBG;
	}
}
