using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Story page shown when a scene is finished.
	/// </summary>
	public class FinishSceneStoryView : MonoUIInterface
	{
		public FinishSceneStoryView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "bg_scene&Description&Continue";
			_windowName = "FinishSceneStoryView";
			init();
		}

		public UISprite bg_scene;
		public UILabel Description;
		public UIButton Continue;
	}
}
