using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Loading screen: title, description, progress text and two turning pictures.
	/// </summary>
	public class LoadingView : MonoUIInterface
	{
		public LoadingView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "TitleLabel&DescribeLabel&LoadingLabel&Animation1&Animation2";
			_windowName = "LoadingView";
			init();
		}

		public UILabel TitleLabel;
		public UILabel DescribeLabel;
		public UILabel LoadingLabel;
		public UISprite Animation1;
		public UISprite Animation2;
	}
}
