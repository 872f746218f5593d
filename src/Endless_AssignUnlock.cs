/*
 * Opens the pay-to-unlock prompt. ShowNeedPayPanel passes the UnlockType to PayForUnlock, which
 * spawns a pooled panel under the scene's FunctionPanelParent. It then sets up the panel's
 * PayForUnlockBasis as either the endless or the assign-scene variant, both at the fixed price
 * held in payCount.
 */
using UnityEngine;

public class UnlockClass
{
	public UnlockType UnlockType;
	public int PayCount;
}

public class EndlessUnlock : MonoBehaviour
{
    /// <summary>
    /// Price given to both panel variants; PayForUnlockBasis formats it into the prompt text and
    /// sends it on as the amount string, here "5".
    /// </summary>
    const int payCount = 5;

    public void ShowNeedPayPanel(UnlockType unlockType)
	{
        PayForUnlock(unlockType);
    }

    private void PayForUnlock(UnlockType unlockType)
    {
        switch (unlockType)
        {
            case UnlockType.AssignScene:
                AssignSceneUnlockPanel();
                break;
            case UnlockType.Endless:
                EndLessUnlockPanel();
                break;
            // Any other UnlockType spawns no panel at all.
            default:
                break;
        }
    }


    void EndLessUnlockPanel()
    {
        var panel = CreatePanel();
        panel.GetComponent<PayForUnlockBasis>().ConvertToEndlessPanel(payCount); 
    }

    void AssignSceneUnlockPanel()
    {
        var panel = CreatePanel();
		panel.GetComponent<PayForUnlockBasis>().ConvertToAssignPanel(payCount);
    }

    GameObject CreatePanel()
    {
        var panel = VelteLix.GamePool.spawn("FunctionPanel/PayForUnlcokPanel", true);
        // Precondition: the current scene must contain an object named FunctionPanelParent, since
        // the parent is looked up by name.
        panel.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        // Position and scale are set after parenting, so they are relative to FunctionPanelParent.
        panel.transform.localPosition = new Vector3(0,0,-400);
        panel.transform.localScale = new Vector3(1,1,1);
        return panel;
    }
}
