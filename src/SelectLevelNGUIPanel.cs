using UnityEngine;

/// <summary>
/// Function panel of the level select. While a guide runs the panel is kept back, and its
/// opened-state icon is hidden so the guide's finger is not covered.
/// </summary>
public class SelectLevelNGUIPanel : MonoBehaviour
{
    //面板打开状态图标
    public GameObject openStateIcon;

    private bool isPanelBack = false;

    public bool IsPanelBack
    {
        get { return isPanelBack; }
    }

    public void SetPanelBack(bool isBack)
    {
        isPanelBack = isBack;
        if (openStateIcon != null)
        {
            openStateIcon.SetActive(!isBack);
        }
    }
}
