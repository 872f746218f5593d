// Stand-in for NGUI's UICamera: the component on the UI camera that turns touches into NGUI's
// messages. The host's click on an object comes in through Click.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	private static readonly List<UICamera> list = new List<UICamera>();

	static UICamera()
	{
		EngineHost.ResetHooks.Add(list.Clear);
	}

	/// <summary>
	/// The UICamera that is enabled on an active object and whose camera has the highest depth
	/// (the one drawn on top); of equal depths the first made. Null when there is none.
	/// </summary>
	public static UICamera eventHandler
	{
		get
		{
			UICamera found = null;
			for (int i = 0; i < list.Count; i++)
			{
				UICamera cam = list[i];
				if (cam == null || !cam.enabled || !cam.gameObject.activeInHierarchy)
					continue;
				if (found == null || Depth(cam) > Depth(found))
					found = cam;
			}
			return found;
		}
	}

	private static float Depth(UICamera cam)
	{
		Camera camera = cam.GetComponent<Camera>();
		return camera != null ? camera.depth : 0f;
	}

	private void Awake()
	{
		list.Add(this);
	}

	private void OnDestroy()
	{
		list.Remove(this);
	}

	/// <summary>
	/// A tap on the object, as NGUI delivers it: OnPress(true), OnPress(false), then OnClick sent
	/// to every script on it (UIEventListener's callbacks, UIButtonMessage, buttons, the game's
	/// own OnClick). An inactive object, or one whose collider is switched off or shrunk to
	/// nothing, gets nothing, as NGUI's ray would not hit it. True when the click was delivered.
	/// </summary>
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
			return false;
		Collider col = go.collider;
		if (col != null && !col.enabled)
			return false;
		BoxCollider box = col as BoxCollider;
		if (box != null && box.size == Vector3.zero)
			return false;
		// The scripts that ask Input.touchCount during the click see the finger that taps.
		int finger = Input.BeginClickTouch();
		try
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			Input.EndClickTouch(finger);
		}
		return true;
	}
}
