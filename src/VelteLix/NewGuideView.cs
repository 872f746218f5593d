using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Tutorial dialog with its text and confirm button.
	/// </summary>
	public class NewGuideView : MonoUIInterface
	{
		public NewGuideView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "AlertText&descLabel&YesButton";
			_windowName = "NewGuideView";
			init();
		}

		public UILabel AlertText;
		public UILabel descLabel;
		public UIButton YesButton;
	}
}
