/*
 * Holds the task notice's controls: four labels, an icon sprite, an icon texture and two plain
 * container objects.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Task notice: money reward line and the finished-task line.
	/// </summary>
	public class NotifyView : MonoUIInterface
	{
		public NotifyView()
		{
			// Eight names split by '&', matching the eight fields below in the same order.
			_nodeNames = "Title&Info&MoneyCount&MoneyIcon&TaskIcon&FinishInfo&NotityDataContainer&FinishNotifyContainer";
			_windowName = "NotifyView";
			init();
		}

		public UILabel Title;
		public UILabel Info;
		public UILabel MoneyCount;
		public UISprite MoneyIcon;
		public UITexture TaskIcon;
		public UILabel FinishInfo;
		public GameObject NotityDataContainer;
		public GameObject FinishNotifyContainer;
	}
}
