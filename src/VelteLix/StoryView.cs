using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Opening story: the company page, the story page and the close button.
	/// </summary>
	public class StoryView : MonoUIInterface
	{
		public StoryView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "CompanyContainer&StoryContainer&CloseButton";
			_windowName = "StoryView";
			init();
		}

		public GameObject CompanyContainer;
		public GameObject StoryContainer;
		public UIButton CloseButton;
	}
}
