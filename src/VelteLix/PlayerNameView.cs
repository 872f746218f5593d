/*
 * Holds the nickname window's controls: an input field, an error label and two buttons, named in
 * _nodeNames in their declared order.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Asks for the player's nickname.
	/// </summary>
	public class PlayerNameView : MonoUIInterface
	{
		public PlayerNameView()
		{
			_nodeNames = "InPlayerName&LabError&ImgSure&ImgCannel";
			_windowName = "PlayerNameView";
			init();
		}

		public UIInput InPlayerName;
		public UILabel LabError;
		public UIButton ImgSure;
		public UIButton ImgCannel;
	}
}
