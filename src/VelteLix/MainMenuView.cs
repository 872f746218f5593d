using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Start screen: the start button, the login buttons and the background picture.
	/// </summary>
	public class MainMenuView : MonoUIInterface
	{
		public MainMenuView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "ButtonGo&btnThreeSixtyLogin&btnYouKeLogin&BgImage";
			_windowName = "MainMenuView";
			init();
		}

		public UIButton ButtonGo;
		public UIButton btnThreeSixtyLogin;
		public UIButton btnYouKeLogin;
		public UISprite BgImage;
	}
}
