/*
 * Turns a button off or on. Disabling shrinks its BoxCollider to zero size so it cannot be hit and
 * tints a sprite grey; enabling restores the collider and tints the sprite white. The collider's
 * real size is cached on first use.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("NGUI/Interaction/Button Color + Disablable")]
[RequireComponent(typeof(BoxCollider))]
public class UIButtonDisablable : MonoBehaviour
{
	public Color disabled = Color.grey;					// Color used when the button gets disabled
	
	Vector3 mBoxSize = Vector3.zero;
	
	public void UIEnabled(UIImageButton button, bool isEnabled)
	{
		// The cache is filled only while it is zero, so the real size is captured on the first
		// call, before any call has zeroed the collider. Enabling restores the collider from this
		// cache.
		if (mBoxSize == Vector3.zero) mBoxSize = (collider as BoxCollider).size;
		
		(collider as BoxCollider).size = isEnabled ? mBoxSize : Vector3.zero;
		
		// Without a Background child the collider is still changed, but the colour and the enabled
		// flag are left untouched.
		GameObject go = GameObjectUtil.findChild(button.gameObject, "Background");
		if (go == null)
			return;
		
		UISprite sprite = go.GetComponent<UISprite>() as UISprite;
		
		// Alpha is forced to 0.8 on every call, overriding any alpha set in the Inspector.
		disabled.a = 0.8f;
		sprite.color = isEnabled ? Color.white : disabled;
		
		this.enabled = isEnabled;
	}
	
	public void UISpriteEnabled(UISprite sprite, bool isEnabled)
	{
		if (mBoxSize == Vector3.zero) mBoxSize = (collider as BoxCollider).size;
		
		(collider as BoxCollider).size = isEnabled ? mBoxSize : Vector3.zero;
		
		disabled.a = 0.8f;
		sprite.color = isEnabled ? Color.white : disabled;

		this.enabled = isEnabled;
	}
}
