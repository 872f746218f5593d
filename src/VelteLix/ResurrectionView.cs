using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Offers to bring the fallen hero back.
	/// </summary>
	public class ResurrectionView : MonoUIInterface
	{
		public ResurrectionView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "Lab_Str&btn_Resurrection&btn_Close";
			_windowName = "ResurrectionView";
			init();
		}

		public UILabel Lab_Str;
		public UIButton btn_Resurrection;
		public UIButton btn_Close;
	}
}
