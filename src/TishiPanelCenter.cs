using UnityEngine;
using VelteLix;

/// <summary>
/// Sits on "tishi" in the offline notice panel; its sure button returns the whole TishiPanel to
/// the pool.
/// </summary>
public class TishiPanelCenter : MonoBehaviour
{
    public void ClickSure()
    {
        // The panel root is the nearest ancestor named TishiPanel; without one, the direct parent.
        Transform panel = transform;
        while (panel != null && panel.name != "TishiPanel")
        {
            panel = panel.parent;
        }
        if (panel == null)
        {
            panel = transform.parent != null ? transform.parent : transform;
        }
        GamePool.despawn(panel.gameObject);
        CommonFunction.GoWorkRotateHero();
    }
}
