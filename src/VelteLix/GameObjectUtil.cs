using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// 显示对象工具. show and hide also read as go.show() and go.hide().
	/// </summary>
	public static class GameObjectUtil
	{
		public static void show(this GameObject go)
		{
			if (go != null && !go.activeSelf)
			{
				go.SetActive(true);
			}
		}

		public static void hide(this GameObject go)
		{
			if (go != null && go.activeSelf)
			{
				go.SetActive(false);
			}
		}

		/// <summary>
		/// Shows a window's root object.
		/// </summary>
		public static void showUI(GameObject go)
		{
			show(go);
		}

		public static void hideUI(GameObject go)
		{
			hide(go);
		}

		/// <summary>
		/// Adds every object below go, at any depth, active or not; go itself is not added.
		/// </summary>
		public static void getChilds(List<GameObject> list, GameObject go)
		{
			if (list == null || go == null)
			{
				return;
			}
			Transform t = go.transform;
			for (int i = 0; i < t.childCount; ++i)
			{
				GameObject child = t.GetChild(i).gameObject;
				list.Add(child);
				getChilds(list, child);
			}
		}

		/// <summary>
		/// The first object named childName below go, searched depth first; null when none.
		/// </summary>
		public static GameObject findChild(GameObject go, string childName)
		{
			if (go == null)
			{
				return null;
			}
			Transform t = go.transform;
			for (int i = 0; i < t.childCount; ++i)
			{
				GameObject child = t.GetChild(i).gameObject;
				if (child.name == childName)
				{
					return child;
				}
				GameObject found = findChild(child, childName);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Puts go and everything below it on layer.
		/// </summary>
		public static void changeLayer(GameObject go, int layer)
		{
			if (go == null)
			{
				return;
			}
			go.layer = layer;
			Transform t = go.transform;
			for (int i = 0; i < t.childCount; ++i)
			{
				changeLayer(t.GetChild(i).gameObject, layer);
			}
		}

		/// <summary>
		/// Batches the meshes of go and everything below it as static geometry; they must not move
		/// after.
		/// </summary>
		public static void staticGameObject(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			StaticBatchingUtility.Combine(go);
		}
	}
}
