using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Slot machine window: the pull rod, the prize list and the reward panels.
	/// </summary>
	public class SlotMachineMonoView : MonoUIInterface
	{
		public SlotMachineMonoView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "PullRod&PrizeList&CloseButton&GetRewardPanel&GetBtn&RewardListPanel&CloseBtn";
			_windowName = "SlotMachineMonoView";
			init();
		}

		public UIButton PullRod;
		public UIButton PrizeList;
		public UIButton CloseButton;
		public UIPanel GetRewardPanel;
		public UIButton GetBtn;
		public UIPanel RewardListPanel;
		public UIButton CloseBtn;
	}
}
