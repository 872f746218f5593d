/*
 * Holds the widget references of the battle pause window. The constructor names them in one
 * '&'-separated list and sets the window name before it calls the inherited init().
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Pause window in battle: the three level tasks and the continue, skip and close buttons.
	/// </summary>
	public class BattlePauseMonoView : MonoUIInterface
	{
		public BattlePauseMonoView()
		{
			// Six general entries come first, then the same five per task for tasks 1 to 3; each
			// name matches a field declared below, in the same order.
			_nodeNames = "Btn_CLOSE&Btn_continue&Btn_skip&btnAutoFire&Tu_AutoFire&Lab_Taskbook&TaskContents1&Task_Claim1&Task_ClaimNum1&Task_TokenNum1&Task_Pic1&TaskContents2&Task_Claim2&Task_ClaimNum2&Task_TokenNum2&Task_Pic2&TaskContents3&Task_Claim3&Task_ClaimNum3&Task_TokenNum3&Task_Pic3";
			_windowName = "BattlePauseMonoView";
			init();
		}

		public UIButton Btn_CLOSE;
		public UIButton Btn_continue;
		public UIButton Btn_skip;
		public UIButton btnAutoFire;
		/// <summary>
		/// Tu_AutoFire is a sprite, declared and listed right after the btnAutoFire button.
		/// </summary>
		public UISprite Tu_AutoFire;
		public UILabel Lab_Taskbook;
		public UILabel TaskContents1;
		public UILabel Task_Claim1;
		public UILabel Task_ClaimNum1;
		public UILabel Task_TokenNum1;
		public UISprite Task_Pic1;
		public UILabel TaskContents2;
		public UILabel Task_Claim2;
		public UILabel Task_ClaimNum2;
		public UILabel Task_TokenNum2;
		public UISprite Task_Pic2;
		public UILabel TaskContents3;
		public UILabel Task_Claim3;
		public UILabel Task_ClaimNum3;
		public UILabel Task_TokenNum3;
		public UISprite Task_Pic3;
	}
}
