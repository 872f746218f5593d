// Stand-in for NGUI's UIImageButton: a button that swaps its target sprite to pressedSprite while
// pressed and back to normalSprite.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string pressedSprite;

	private void OnPress(bool isPressed)
	{
		if (target == null)
			return;
		string name = isPressed ? pressedSprite : normalSprite;
		if (!string.IsNullOrEmpty(name))
			target.spriteName = name;
	}
}
