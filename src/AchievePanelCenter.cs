using UnityEngine;
using VelteLix;

/// <summary>
/// Lets the achievement items and the function buttons reach the achievement window: a claim
/// from an item's bubble and the page buttons go to AchievementModule.
/// </summary>
public class AchievePanelCenter : MonoBehaviour
{
	void Awake()
	{
		GameData.achievePanelCenter = this;
	}

	void OnDestroy()
	{
		if (GameData.achievePanelCenter == this)
		{
			GameData.achievePanelCenter = null;
		}
	}

	/// <summary>
	/// Claims data's reward through the window, as a click on btn, the item's claim button.
	/// </summary>
	public void getAchieveRewardAPC(AchieveData data, GameObject btn)
	{
		Events evt = new Events();
		evt.data.put("go", btn);
		evt.data.put("data", data);
		AchievementModule.instance.getAchieveRewardAPC(evt);
	}

	public void prePageButtonClick()
	{
		clickWindowButton("btnPre");
	}

	public void nextPageButtonClick()
	{
		clickWindowButton("btnNext");
	}

	/// <summary>
	/// Sends NGUI's click to the window's button of that name, so its own page handler runs.
	/// </summary>
	private void clickWindowButton(string buttonName)
	{
		MonoUIInterface view = AchievementModule.instance.view;
		GameObject go = view == null ? null : view.getElementGo(buttonName);
		if (go == null)
		{
			Debug.Log("AchievePanelCenter: no button " + buttonName);
			return;
		}
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
