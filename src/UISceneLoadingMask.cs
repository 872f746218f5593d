using UnityEngine;

/// <summary>
/// Screen-wide mask that stops input while a scene loads or a payment waits, with a line of text
/// on it. It is up while the component is enabled.
/// </summary>
public class UISceneLoadingMask : MonoBehaviour
{
    public GameObject mask;
    public UILabel maskLabel;

    void OnEnable()
    {
        if (mask != null)
        {
            mask.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (mask != null)
        {
            mask.SetActive(false);
        }
        if (maskLabel != null)
        {
            maskLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Puts the mask up with the given text, or with no text.
    /// </summary>
    public void Show(string info = null)
    {
        enabled = true;
        if (mask != null)
        {
            mask.SetActive(true);
        }
        if (maskLabel != null)
        {
            maskLabel.text = info == null ? string.Empty : info;
        }
    }
}
