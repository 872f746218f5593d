/*
 * Represents one pickup spot in collect mode. When activated it spawns a box named collectBox at
 * its position. When the player touches it while it is active, the box is despawned, a slow-effect
 * visual is attached to the player, and CollectAreaTrigger.OnCollect is told the box is being
 * carried. The area later calls removeCollectionBuffBegin to drop that visual when the box is
 * delivered.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// Collect point trigger
/// trigger can gather supplies
/// trigger play finish gather function
/// </summary>
public class CollectPointTrigger : MonoBehaviour
{
    public GameObject collectBoxPrefab;
    public Texture2D texInstruction;
    public Texture2D texIcon;
    private GameObject collectBox;

    [HideInInspector]
    public CollectAreaTrigger gatherArea;

    private Vector3 screenPos;
    private bool activate;
    private GameObject buffFXObj;

    /// <summary>
    /// Adds or removes the instructor on collectBox, so ActivateCollectPoint must spawn the box
    /// before this is set.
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
                GameData.battleSceneNGUI.AddInstructor(collectBox.transform, "bg_Zombie_instructions_targ");
            }
            else
            {
                Debug.Log("Active  false  else");
                GameData.battleSceneNGUI.RemoveInstructor(collectBox.transform);
            }
        }
    }

    void Awake()
    {

    }

    public void ActivateCollectPoint()
    {
        Debug.Log("CollectPointTrigger Create Box start");
        collectBox = (GameObject)GamePool.spawn(collectBoxPrefab, transform.position, collectBoxPrefab.transform.rotation, true);
        collectBox.name = "collectBox";
        gameObject.SetActive(true);
        
        Debug.Log("CollectPointTrigger Create Box End");
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player" || !activate)
        {
            return;
        }
        Debug.Log("ontirggerEnter   Collect");

        // Clearing Activate first removes the box's instructor before the box goes back to the
        // pool.
        Activate = false;
        Debug.Log("destroy  collectpoint");
        GamePool.despawn(collectBox);
        Debug.Log("destroy  collectpoint end" + gameObject.name + "     " + gameObject.transform.parent.name);

        CharacterStatus charState = other.gameObject.GetComponent<CharacterStatus>();
        OnCollectionBuffBegin(charState);
        gameObject.SetActive(false);
        gatherArea.OnCollect();
    }

    /// <summary>
    /// Buffs the effect.
    /// buff by effect
    /// </summary>
    /// <param name="charState">Char state.</param>
    private void OnCollectionBuffBegin(CharacterStatus charState)
    {
        Debug.Log("Load Resources Buff/Buff_slow" );
        buffFXObj = (GameObject)GamePool.spawn("Buff/Buff_slow", true);

        if (buffFXObj)
        {
            // The effect is placed 0.2 above the road position under the player and parented to
            // the player, so it moves with them.
            Vector3 hitPos = charState.transform.position;
            Vector3 buffPostion = CommonFunction.getRoadPosition(hitPos);
            buffPostion.y += 0.2f;
            buffFXObj.transform.parent = charState.transform;
            buffFXObj.transform.position = buffPostion;
        }
    }


    /// <summary>
    /// remove buffs 
    /// </summary>
    public void removeCollectionBuffBegin()
    {
        // Despawns the effect stored in buffFXObj by the last pickup.
        GamePool.despawn(buffFXObj);
    }
}
