using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Daily mission list; its rows go under UIGridDailyMissionItem.
	/// </summary>
	public class DailyTaskView : MonoUIInterface
	{
		public DailyTaskView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "Btn_ClosePanel&btnAch&UIGridDailyMissionItem";
			_windowName = "DailyTaskView";
			init();
		}

		public UIButton Btn_ClosePanel;
		public UIButton btnAch;
		public UIGrid UIGridDailyMissionItem;
	}
}
