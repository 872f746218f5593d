/*
 * The view class for the achievement main panel. Its node list names four ampersand-separated
 * nodes, matching the public button fields below.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 成就主面板
	/// </summary>
	public class AchievementView: MonoUIInterface
	{
        public AchievementView()
        {
            _nodeNames = "Btn_ClosePanel&btnPre&btnNext&btnMission";
            _windowName = "AchievementView";
            init();
        }

        public UIButton Btn_ClosePanel;
        public UIButton btnPre;
        public UIButton btnNext;
        public UIButton btnMission;
	}
}
