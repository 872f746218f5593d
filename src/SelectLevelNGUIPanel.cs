using UnityEngine;

/// <summary>
/// Function panel of the level select. While a guide runs the panel is kept back: its
/// opened-state icon is hidden so the guide's finger is not covered.
/// </summary>
public class SelectLevelNGUIPanel : MonoBehaviour
{
    //面板打开状态图标
    public GameObject openStateIcon;

    public void SetPanelBack(bool isBack)
    {
        if (openStateIcon != null)
        {
            openStateIcon.SetActive(!isBack);
        }
    }
}
