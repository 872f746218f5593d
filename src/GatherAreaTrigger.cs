/*
 * Tracks the gather loop of gather mode, where one randomly chosen GatherPointTrigger is active at
 * a time. Each OnCollect call counts one gather. Reaching needCollectNum tells
 * GatherModeController to finish; otherwise another unused point is activated. Awake registers
 * this area with the mode controller, links and hides every point, and picks the first one.
 */
using System.Collections;
using System.Collections.Generic;
using VelteLix;
using UnityEngine;

/// <summary>
/// Gather area trigger
/// manage the gather points and generate the store box
/// </summary>
public class GatherAreaTrigger : MonoBehaviour
{
    public GameObject storeBoxPrefab;
    public int needCollectNum = 3;
    public List<GatherPointTrigger> collectPoints;

    private GatherModeController modeController;

    private GatherPointTrigger currentCollectPoint;

    private bool activate;
    /// <summary>
    /// Number of gathers counted so far.
    /// </summary>
    private int storeNum;

    public GatherPointTrigger CurrentCollectPoint
    {
        get
        {
            return currentCollectPoint;
        }
    }

    public bool Activate
    {
        get
        {
            return activate;
        }
        set
        {
            activate = value;
            if (activate)
            {
                GameData.battleSceneNGUI.AddInstructor(transform, "bg_Zombie_instructions_targ");
            }
            else
            {
                GameData.battleSceneNGUI.RemoveInstructor(transform);
            }
        }
    }

    public int CurrentCollectNum
    {
        get
        {
            return storeNum;
        }
    }

    public int TotalNeedCollectNum
    {
        get
        {
            return needCollectNum;
        }
    }

    public void OnCollect()
    {
        Debug.Log("OnCollect");
        // Setting Activate true and then false adds and then removes this area's instructor within
        // the same call, before the count goes up.
        Activate = true;
        if (!Activate) return;


        Activate = false;

        storeNum ++;

        // With needCollectNum 3, the third call makes storeNum 3 and ends the mode.
        if (storeNum == needCollectNum)
        {
            modeController.OnFinishCollection();
        }
        else
        {
            RandomActiveCollectPoint();
            CurrentCollectPoint.Activate = true;
            StartCoroutine(ShowTemporaryCollectInfo());
        }
    }

    void Awake()
    {
        modeController = GameObject.Find("BattleSceneManager").GetComponent<GatherModeController>();
        modeController.gatherArea = this;

        foreach (GatherPointTrigger point in collectPoints)
        {
            point.gatherArea = this;
            point.gameObject.SetActive(false);
        }

        RandomActiveCollectPoint();
    }

    /// <summary>
    /// Picks a random remaining point, activates it and removes it from the list, so it is never
    /// picked again. Every pick, the one in Awake included, needs a point left in the list.
    /// </summary>
    public void RandomActiveCollectPoint()
    {
        Debug.Log("====random create collect point====");
        GatherPointTrigger temp = collectPoints[UnityEngine.Random.Range(0, collectPoints.Count)];
        temp.ActivateCollectPoint();
        currentCollectPoint = temp;
        collectPoints.Remove(temp);
    }

    private System.Collections.IEnumerator ShowTemporaryCollectInfo()
    {
        string warnStrs = (string)StaticGameScripts.GetSceneScript("BattleScene").GetScript("CollectSupplies");
        GameData.battleSceneNGUI.ShowMissionInfo(warnStrs, 3);
        yield return new WaitForSeconds(1.5f);
    }
    private System.Collections.IEnumerator ShowTemporarySendBackInfo()
    {
        string warnStr = (string)StaticGameScripts.GetSceneScript("BattleScene").GetScript("SendBack");
        GameData.battleSceneNGUI.ShowMissionInfo(warnStr, 3);
        yield return new WaitForSeconds(1.5f);
    }
}
