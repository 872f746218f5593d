/*
 * Marks an object as a destroy-mode target. It shows an instructor at its DamagableItem health bar
 * anchor, and when destroyed it removes that instructor and counts itself with
 * DestroyModeController.
 */
using VelteLix;
using UnityEngine;

public class DestroyTargetObj : MonoBehaviour
{
    public Texture2D instructFrame;
    public Texture2D icon;
    private DamagableItem itemScript;
    // Use this for initialization
    void Start()
    {
        itemScript = GetComponent<DamagableItem>();
    }

    public void InitInstructor()
    {
        Debug.Log("DestroyTargetObj : InitInstructor");
        GameData.battleSceneNGUI.AddInstructor(itemScript.healthBarAnchor, "bg_Zombie_instructions_targ");
    }

    private void OnItemDestroyed()
    {
        Debug.Log("DestroyTargetObj : OnItemDestroyed");
        GameData.battleSceneNGUI.RemoveInstructor(itemScript.healthBarAnchor);
        GameObject.Find("BattleSceneManager").GetComponent<DestroyModeController>().OnTargetDestroyed();
    }
}
