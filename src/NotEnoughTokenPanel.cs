using UnityEngine;

/// <summary>
/// Notice that the player lacks gold or diamonds; the caller writes the text. Its buttons are
/// handled by the scene's event handler.
/// </summary>
public class NotEnoughTokenPanel : MonoBehaviour
{
    public UILabel NotTokenStr;
}
