/*
 * Drives the delivery loop of collect mode. One randomly chosen collect point holds a box, and
 * when the player picks it up this area becomes the drop-off target. Entering the area while it is
 * active spawns a store box at the next store position and clears the carry effect on the current
 * point. It then either tells CollectModeController the goal is met or activates another random
 * point. The area and its points reach each other through gatherArea links set in Awake, and
 * storeNum counts deliveries and indexes storePositions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VelteLix;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Collect area trigger.
/// manage the gather points and generate the store box
/// </summary>
public class CollectAreaTrigger : MonoBehaviour
{
    public GameObject storeBoxPrefab;
    public Vector3 storeBoxRotation = Vector3.zero;
    public bool storeBoxColliderIsTriger = true;
    /// <summary>
    /// Deliveries needed to finish. storePositions needs at least this many entries, because
    /// storeNum indexes it before each increment.
    /// </summary>
    public int needCollectNum = 3;

    [HideInInspector]
    public GameObject[] arrowMark;//arrow for aim area(if need aim)
    [HideInInspector]
    public Transform[] storePositions;//store box position in scene
    [HideInInspector]
    public List<CollectPointTrigger> collectPoints;//all collect point object in this scene

    private CollectPointTrigger currentCollectPoint;
    private CollectModeController modeController;

    private bool activate;
    /// <summary>
    /// Deliveries made so far, which is also the index of the next store position and of the arrow
    /// target.
    /// </summary>
    private int storeNum;

    public CollectPointTrigger CurrentCollectPoint
    {
        get
        {
            return currentCollectPoint;
        }
    }

    /// <summary>
    /// Setting true shows the on-screen instructor pointing at this area; setting false removes it.
    /// </summary>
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

    /// <summary>
    /// Called by the current collect point after the player picks up its box. It points the nearest
    /// arrow at the next store position, marks this area as the target and shows the send-back
    /// message.
    /// </summary>
    public void OnCollect()
    {
        if (arrowMark != null && arrowMark.Length > 0)
        {
            arrowMarkVisible(true);
        }
            

        Debug.Log("OnCollect");
        Activate = true;
        StartCoroutine(ShowTemporarySendBackInfo());
    }

    void Awake()
    {
        if (arrowMark != null && arrowMark.Length > 0)
        {
            arrowMarkVisible(false);
        }
            

        modeController = GameObject.Find("BattleSceneManager").GetComponent<CollectModeController>();
        modeController.gatherArea = this;

        // Every point is linked back to this area and hidden before one is chosen, so only the
        // chosen point is active at the start.
        foreach (CollectPointTrigger point in collectPoints)
        {
            point.gatherArea = this;
            point.gameObject.SetActive(false);
        }

        RandomActiveCollectPoint();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the player counts, and only while a box is being carried, which OnCollect signals
        // by setting Activate.
        if (!Activate || other.tag != "Player") return;

        Activate = false;
        CurrentCollectPoint.removeCollectionBuffBegin();

        // store box created
        GameObject sotreObj = (GameObject)GamePool.spawn(storeBoxPrefab, storePositions[storeNum].position, storeBoxPrefab.transform.rotation, true);
        // The box is spawned at storePositions[storeNum] before the increment below, so the first
        // delivery lands at index 0. Its collider is enabled and its trigger flag follows
        // storeBoxColliderIsTriger.
        if (sotreObj != null)
        {
            sotreObj.collider.enabled = true;
            sotreObj.collider.isTrigger = storeBoxColliderIsTriger;
        }

        if (arrowMark != null && arrowMark.Length > 0)
        {
            arrowMarkVisible(false);
        }

        Debug.Log("Gather enter");

        storeNum++;

        // With needCollectNum 3, the third delivery makes storeNum 3 and ends the mode; earlier
        // deliveries pick and activate another random point.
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

        // Re-adds the instructor on the box spawned by the newly activated point, which
        // ActivateCollectPoint names collectBox.
        if (GameObject.Find("collectBox") != null)
        {
            GameObject.Find("BattleSceneManager").GetComponent<CollectModeController>().CheckCollectModeTrans(GameObject.Find("collectBox").transform);
        }
    }

    /// <summary>
    /// Each chosen point is removed from the list, so no point is picked twice. The list must still
    /// hold a point for every pick, including the one in Awake.
    /// </summary>
    public void RandomActiveCollectPoint()
    {
        //collectPoints avoid repeat
        CollectPointTrigger temp = collectPoints[UnityEngine.Random.Range(0, collectPoints.Count)];
        temp.ActivateCollectPoint();
        currentCollectPoint = temp;
        collectPoints.Remove(temp);
    }

    private void arrowMarkVisible(bool show)
    {
        if (arrowMark == null || arrowMark.Length == 0) return;

        // Nothing is shown when the target store position is missing.
        if (show && storePositions[storeNum] == null)
        {
            Debug.Log("currentCollectPoint is null");
            return;
        }

        Vector3 destinationPos = storePositions[storeNum].position;

        GameObject activeObj = null;

        //select nearst arrow mark
        GameObject aim;
        // Only arrows closer than sqrt(1000), about 31.6 units, to the store position can be
        // picked. The nearest one wins and the rest stay hidden; with show false every arrow is
        // hidden.
        float minDistSqr = 1000f;
        for (int i = 0; i < arrowMark.Length; i++)
        {
            aim = arrowMark[i];
            if (aim == null) continue;

            aim.SetActive(false);

            if (!show) continue;

            float distance = MathUtil.getDistanceSqr(destinationPos, aim.transform.position);
            if (distance < minDistSqr)
            {
                minDistSqr = distance;
                activeObj = aim;
            }
        }

        if (activeObj != null) activeObj.SetActive(true);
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
