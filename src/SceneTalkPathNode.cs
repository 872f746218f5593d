/*
 * On each enable, reports its Index and current world position to the scene talk manager as an
 * active follow-path node.
 */
using UnityEngine;

[AddComponentMenu("Game/Scene/SceneTalkPathNode")]
public class SceneTalkPathNode : MonoBehaviour
{
    public int Index = 0;
    
    void OnEnable()
    {
        addActiveFollowPathNode();
    }

    void OnDisable()
    {
    }

    private void addActiveFollowPathNode()
    {
        VelteLix.SceneTalkManager.instance.addActiveFollowPathNode(Index, transform.position);
    }
}
