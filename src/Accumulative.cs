/*
 * Records a game point on open, then shows a script message instead of a panel when
 * ShouChongGiftType is 2. Otherwise it spawns AccumulativePanel under FunctionPanelParent.
 */
using UnityEngine;
using VelteLix;

public class Accumulative : MonoBehaviour
{
    public GameObject AccumulativePanel;

    private void ShowAccumulativePanel()
    {
        CommonFunction.gamePointHandle(GamePointState.CHONG_ZHI_HAOLI);
        if (PlayerStoreData.Instance.ShouChongGiftType == 2)
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("HaveShouChong"), true, false, true);
            return;
        }

        GameObject go = GamePool.spawn(AccumulativePanel, true);
        go.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        go.transform.localPosition = new Vector3(0, 0, -400);
        go.transform.localScale = new Vector3(1, 1, 1);
        // Despawns the object two levels above this one, so the hierarchy that holds this
        // component closes once the new panel is placed.
        GamePool.despawn(gameObject.transform.parent.parent.gameObject);
    }

}
