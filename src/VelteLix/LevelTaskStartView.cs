using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Level start window: the level task, the recommended weapon and the auto fire switch.
	/// </summary>
	public class LevelTaskStartView : MonoUIInterface
	{
		public LevelTaskStartView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "BtnCLOSE&BtnStart&Btn_Change&btnAutoFire&Tu_AutoFire&LevelTaskTitle&TaskDes&TaskMission&TuiJianUse&ChangeStr&Tu_TuiJianWuqi&Lab_TuiJianWuqiStr";
			_windowName = "LevelTaskStartView";
			init();
		}

		public UIButton BtnCLOSE;
		public UIButton BtnStart;
		public UIButton Btn_Change;
		public UIButton btnAutoFire;
		public UISprite Tu_AutoFire;
		public UILabel LevelTaskTitle;
		public UILabel TaskDes;
		public UILabel TaskMission;
		public UILabel TuiJianUse;
		public UILabel ChangeStr;
		public UISprite Tu_TuiJianWuqi;
		public UILabel Lab_TuiJianWuqiStr;
	}
}
