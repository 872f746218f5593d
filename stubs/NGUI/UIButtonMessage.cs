// Stand-in for NGUI's UIButtonMessage: when its object is clicked (or pressed, or released, by its
// trigger) it calls functionName on its target, or on its own object when it has none, passing its
// own object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	// Also call the function on every object under the target.
	public bool includeChildren = false;

	private void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
			Send();
	}

	private void OnPress(bool isPressed)
	{
		if (!enabled)
			return;
		if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))
			Send();
	}

	private void Send()
	{
		if (string.IsNullOrEmpty(functionName))
			return;
		GameObject receiver = target != null ? target : gameObject;
		if (!includeChildren)
		{
			receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			return;
		}
		Transform[] transforms = receiver.GetComponentsInChildren<Transform>();
		for (int i = 0; i < transforms.Length; i++)
		{
			transforms[i].gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
