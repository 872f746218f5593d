/*
 * Names the notice dialog's window and its seven UI nodes for the MonoUIInterface base, whose
 * init() runs in the constructor.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Notice and yes/no dialog.
	/// </summary>
	public class AlertView : MonoUIInterface
	{
		public AlertView()
		{
			_nodeNames = "AlertText&YesButton&NoButton&AlertOKButton&YesLabel&NoLabel&BG";
			_windowName = "AlertView";
			init();
		}

		public UILabel AlertText;
		public UIButton YesButton;
		public UIButton NoButton;
		public UIButton AlertOKButton;
		public UILabel YesLabel;
		public UILabel NoLabel;
		public UISprite BG;
	}
}
