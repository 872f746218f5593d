/*
 * Holds the widget references for one achievement list entry and fills them in. It sets the title
 * and description text, scales a progress bar's foreground to a requested width, and switches
 * between done and not-done visuals. A click hands the stored data and the clicked button to the
 * shared achievement panel.
 */
using System;
using UnityEngine;
using VelteLix;

public class AchievementItemCenter : MonoBehaviour
{

    public UILabel Title;
    public UILabel Context1;
    public UILabel DfiNum;
    public UILabel DoneTime;
    public UITexture MgreenLine;
    public UISprite AchievePic;

    public UIButton ButtonGetAhReward;
    public UIButton ButtonNotGetAhReward;
    public GameObject notLight;
    public UISprite PREgressBar_Fore;
    public GameObject Tu_Progressbar;

    public AchieveData data;

    public UISprite FinishIcon;
    public UISprite DiamondIcon;

    public void ShowStar(int starNum)
    {

    }

    public void AchieveNotDone(Boolean isDone)
    {

        // When isDone is true, the dim texture and the not-get button are hidden and the green
        // line is shown. False reverses all three.
        notLight.GetComponent<UITexture>().enabled = !isDone;
        ButtonNotGetAhReward.gameObject.SetActive(!isDone);

        MgreenLine.enabled = isDone;
    }

    public void SettingShowWord(string str1, string str2)
    {

        Debug.Log("str1:" + str1 + " str2:" + str2);
        Title.text = str1;
        Context1.multiLine = true;
        Context1.text = str2;
    }
    public void SettingProgressBarWord(string str, float width)
    {
        Debug.Log("str:" + str);
        DoneTime.text = str;
        // A zero or negative width becomes 0.1, so the bar's x scale never reaches zero.
        if (width <= 0)
        {
            width = 0.1f;
        }

        // The x scale is the wanted width over the sprite's own width. For example, width 50 on a
        // 200-wide sprite gives a scale of 0.25.
        PREgressBar_Fore.transform.localScale = new Vector3(width / PREgressBar_Fore.localSize.x, 1, 1);
    }
    /// <summary>
    ///气泡的点击事件,做判断该做什么
    /// </summary>
    public void getAchieveReward(GameObject btn)
    {
        // Forwards whatever is currently in the data field, together with the clicked button.
        GameData.achievePanelCenter.getAchieveRewardAPC(data, btn);
    }
}
