/*
 * Weapon pickup that grants a timed gun swap and is placed at a random walkable spot near the main
 * player once the battle starts. OnEnable despawns the pickup if the player can't use this gun,
 * has it equipped or already owns it. Otherwise, before the battle starts, it hides the parent and
 * starts a Timer whose events check battleStart, and then queues delayShowGun through
 * BatchManager. showGunItem needs the static PathAreaList of candidate points, which findNearPoint
 * and findPathAreaComplete fill asynchronously. Eating the pickup counts the item and gives the
 * eater a ChangeGun buff for duration.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

public class GunItem : EatableItem
{
    public int GunID;
    public float rotSpeed;
    public float duration;

    public GameObject gunGameObject;

    Timer _timer;

    BattleSceneManager battleSceneManager;

    /// <summary>
    /// Static, so all GunItem instances share it. Each gun that is shown removes the point it used,
    /// so later guns land elsewhere.
    /// </summary>
    static List<Vector3> PathAreaList = null;

    void OnEnable() {
        int selectedChar = PlayerStoreData.Instance.selectedCharID;
        int eqGunID = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
        bool sp = false;

        // An unusable, equipped or owned gun removes the pickup at once.
        if (PlayerStoreData.Instance.CanUseGun(GunID, 0) == false || eqGunID == GunID || PlayerStoreData.Instance.HasGun(GunID))
        {
            Debug.Log("角色不能使用该武器:" + GunID);
            if (transform.parent != null)
            {
                // If the parent carries IsInScreen, the parent holder is despawned; otherwise the
                // item itself is.
                IsInScreen isc = transform.parent.GetComponent<IsInScreen>();
                if (isc != null) {
                    GamePool.despawn(transform.parent.gameObject);
                    sp = true;
                }
            }
            if (sp == false) {
                GamePool.despawn(gameObject);
            }
        }
        else
        {
            battleSceneManager = SceneTalkManager.instance.battleSceneManager;
            if (battleSceneManager == null || battleSceneManager.battleStart == false)
            {
                // Dropping the shared list before the battle makes the first showGunItem search
                // again from the player's position.
                if (PathAreaList != null) {
                    PathAreaList.Clear();
                    PathAreaList = null;
                }


                // The parent stays hidden until showGunItem places it and activates it again.
                transform.parent.gameObject.SetActive(false);
                // The timer is created once per component and reused on later enables.
                if (_timer == null)
                {
                    _timer = new Timer(500, 0);
                    _timer.addEventListener(Events.TIMER, timerHandler);
                }
                _timer.start();            
            }
        }

    }

    private void timerHandler(Events evt)
    {
        battleSceneManager = SceneTalkManager.instance.battleSceneManager;
        if (battleSceneManager == null)
        {
            return;
        }

        if (battleSceneManager.battleStart)
        {
            BatchManager.instance.addTask(null, delayShowGun, 5.0f);
            // Stopping the timer means the show is queued only once after the battle starts.
            _timer.stop();
        }
    }

    private void delayShowGun(Events evt)
    {
        showGunItem(null);
    }

    public void showGunItem(Events evt) {
        // Until the list holds points, a search is requested and this method queues itself again
        // through BatchManager.
        if (PathAreaList == null || PathAreaList.Count == 0)
        {
            findNearPoint();

            BatchManager.instance.addTask(null, showGunItem, 1.0f);
            return;
        }

        // A random point is taken and removed, so another gun can't reuse it.
        int index =  MathUtil.randomInt(0, PathAreaList.Count-1);
        Vector3 pos0 = PathAreaList[index];
        PathAreaList.RemoveAt(index);

        // The chosen point is adjusted with getRoadPosition before the pickup is moved there.
        Vector3 pos = CommonFunction.getRoadPosition(pos0);
        transform.parent.position = pos;
        Debug.Log("showGunItem.weapon pos:" + pos);

        transform.parent.gameObject.SetActive(true);
    }

    private void findNearPoint()
    {
        if (PathAreaList == null)
        {
            // An empty list is assigned before the search starts, so retries from showGunItem
            // don't start a second search while the first is pending.
            PathAreaList = new List<Vector3>();

            GameObject player = CommonFunction.getMainPlayer(false);
            if (player == null)
            {
                return ;
            }

            Debug.Log("findNearPoint player pos:" + player.transform.position);

            // Path points around the player are requested from searchRangePath, and the results
            // arrive in findPathAreaComplete.
            GameUtil.searchRangePath(player.transform.position, 5000, findPathAreaComplete);
        }
    }

    void findPathAreaComplete(Events evt)
    {
        List<Vector3> path = (List<Vector3>)evt.data.get("path");
        if (path == null || path.Count == 0)
        {
            if (PathAreaList != null)
            {
                PathAreaList.Clear();
            }
            return;
        }

        GameObject player = CommonFunction.getMainPlayer(false);
        if (player == null)
        {
            if (PathAreaList != null)
            {
                PathAreaList.Clear();
            }
            return;
        }

        Vector3 tmp;
        Vector3 playerPos = player.transform.position;
        // Replaces the placeholder list created in findNearPoint.
        PathAreaList = new List<Vector3>(); ;
        float dis;
        int len = path.Count;
        for (int i = 0; i < len; i++)
        {
            tmp = path[i];
            dis = MathUtil.getSimpleDistance(tmp, playerPos);
            // Keeps points whose distance from the player is between 0.5 and 2. For example, 1.2
            // is kept while 0.3 and 2.5 are skipped.
            if (dis < 0.5f
                || dis > 2f)
            {
                continue;
            }

            // The check runs before each add, so at most 31 points are kept.
            if (PathAreaList.Count > 30)
            {
                break;
            }

            PathAreaList.Add(tmp);
        }

        // When no point falls in the band, path points are added without filtering instead. The
        // check before each add stops this at 11 points.
        if (PathAreaList.Count == 0 && path.Count > 0) {
            Debug.Log("PathAreaList.Count zero add path near node");
            len = path.Count;
            int number = 0;
            for (int i = 0; i < len; i++)
            {
                if (number > 10)
                {
                    return;
                }
                PathAreaList.Add(path[i]);
                ++number;
            }
        }
        Debug.Log("PathAreaList:" + PathAreaList.Count + " path:" + path.Count);
    }
	
	void Update ()
	{
        transform.localEulerAngles = new Vector3(0.0f, transform.localEulerAngles.y + (Time.deltaTime * rotSpeed), 0.0f);
	}
	
	/// <summary>
	/// Counts the item and gives a ChangeGun buff carrying GunID for duration. The base call then
	/// plays feedback and despawns the pickup.
	/// </summary>
	protected override void OnEaten(GameObject eater)
    {
        Debug.Log("GunItem Eaten GunID:" + GunID + " duration:" + duration + " eater:" + eater.name);

        Counter.OnGetItem(itemID);
        eater.GetComponent<PlayerController>().OnTryAddBuff(PlayerBuff.ChangeGun, duration, GunID);
        base.OnEaten(eater);
    }
}
