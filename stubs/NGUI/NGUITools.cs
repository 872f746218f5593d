// Stand-in for NGUI's NGUITools: helpers to add UI objects under a parent and find the UI camera.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// A copy of the prefab under the parent, on the parent's layer, at its origin.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
			Attach(parent, go);
		return go;
	}

	/// <summary>
	/// A new sprite object named "Sprite" under the object, drawn above the widgets already there.
	/// </summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = -1;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < widgets.Length; i++)
		{
			depth = Mathf.Max(depth, widgets[i].depth);
		}
		GameObject child = new GameObject("Sprite");
		Attach(go, child);
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.depth = depth + 1;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	private static void Attach(GameObject parent, GameObject go)
	{
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>
	/// The first camera that draws the layer; null when none does.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		Object[] cameras = Object.FindObjectsOfType(typeof(Camera));
		for (int i = 0; i < cameras.Length; i++)
		{
			Camera cam = (Camera)cameras[i];
			if ((cam.cullingMask & layerMask) != 0)
				return cam;
		}
		return null;
	}
}
