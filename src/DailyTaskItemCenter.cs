/*
 * Holds the widgets of one daily task row and offers setters that DailyTaskPanelCenter uses to
 * fill them; a claim click forwards the row's stored data to GameData.dailyTaskPanelCenter.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

public class DailyTaskItemCenter : MonoBehaviour
{
		
		public UILabel Title;
		public UILabel Context1;
		public UILabel DfiNum;
		public UILabel DoneTime;
		public UITexture MgreenLine;
		public UITexture AchievePic;
		public UIButton ButtonGetAhReward;
		public UIButton ButtonNotGetAhReward;
		public GameObject notLight;
		public List<UITexture> Stars;
		public Texture starLight;
		/// <summary>
		/// Set by DailyTaskPanelCenter when the row is spawned; getDailyTaskReward sends it back.
		/// </summary>
		public DailyTaskData data;
		public UISprite FinishIcon;
		//钻石icon	
		public UITexture DiamondIcon;

		/// <summary>
		/// With starNum 1 every star is hidden and the method returns; otherwise the first
		/// starNum-1 stars are shown lit, so starNum 3 lights Stars[0] and Stars[1] and leaves the
		/// rest as they were.
		/// </summary>
		public void ShowStar(int starNum)
		{
        	for (int k = 0; k < Stars.Count; k++)
				{
					if (starNum == 1)
					{
						Stars[k].enabled = false;
					}
				}
				for (int i = 0; i < Stars.Count; i++)
				{
						if (starNum == 1)
						{
								return;
						}
						if (i <= starNum - 2)
						{
								Stars[i].enabled = true;
								Stars[i].mainTexture = starLight;
						}
				}
		}

		/// <summary>
		/// A done row shows the green line and hides the unlit overlay; an open row does the
		/// opposite.
		/// </summary>
		public void DailyTaskNotDone(bool isDone)
		{
				notLight.GetComponent<UITexture>().enabled = !isDone;
				MgreenLine.enabled = isDone;
		}

		public void SettingShowWord(string str1, string str2)
		{
				Context1.multiLine = true;
				Context1.text = str2;
		}

		public void SettingProgressBarWord(string str, float width)
		{
				DoneTime.text = str;
				if (width <= 0)
				{
						width = 0.1f;
				}
		}

		/// <summary>
		/// 领取日常任务奖励
		/// </summary>
		public void getDailyTaskReward(GameObject btn) {
			Debug.Log("领取日常任务奖励");
			GameData.dailyTaskPanelCenter.getDailyTaskRewardAPC(data,btn);
		}
}
