using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Fight ranking window; its rows go into Grid.
	/// </summary>
	public class RankView : NUIInterface
	{
		public RankView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "Grid&CloseButton";
			_windowName = "RankView";
			init();
		}

		public UIGrid Grid;
		public UIButton CloseButton;
	}
}
