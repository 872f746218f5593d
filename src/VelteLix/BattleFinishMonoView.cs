/*
 * Holds the widget references of the battle result window. The constructor names those widgets in
 * one '&'-separated list and sets the window name, then calls the inherited init() last, after
 * both strings are set.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Battle result window: experience, money and the three level tasks.
	/// </summary>
	public class BattleFinishMonoView : MonoUIInterface
	{
		public BattleFinishMonoView()
		{
			// The list names every field below, in the order they are declared; only task 1 has a
			// Task_Title entry, so the first task group is one entry longer than the other two.
			_nodeNames = "Btn_ok&right_Label_4&right_Label_5&Task_Title1&TaskContents1&Task_Claim1&Task_Finished1&Task_TokenNum1&Task_Pic1&TaskContents2&Task_Claim2&Task_Finished2&Task_TokenNum2&Task_Pic2&TaskContents3&Task_Claim3&Task_Finished3&Task_TokenNum3&Task_Pic3";
			_windowName = "BattleFinishMonoView";
			init();
		}

		public UIButton Btn_ok;
		public UILabel right_Label_4;
		public UILabel right_Label_5;
		public UILabel Task_Title1;
		public UILabel TaskContents1;
		public UILabel Task_Claim1;
		/// <summary>
		/// The Task_Finished entries are sprites, like Task_Pic, while the other task entries are
		/// labels.
		/// </summary>
		public UISprite Task_Finished1;
		public UILabel Task_TokenNum1;
		public UISprite Task_Pic1;
		public UILabel TaskContents2;
		public UILabel Task_Claim2;
		public UISprite Task_Finished2;
		public UILabel Task_TokenNum2;
		public UISprite Task_Pic2;
		public UILabel TaskContents3;
		public UILabel Task_Claim3;
		public UISprite Task_Finished3;
		public UILabel Task_TokenNum3;
		public UISprite Task_Pic3;
	}
}
