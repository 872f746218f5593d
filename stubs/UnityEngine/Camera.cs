// Stand-in for Unity's Camera: keeps its settings and maps between world, viewport and screen
// points from its transform, field of view (or orthographic size) and the screen size; draws nothing.
// It looks along its transform's forward (+z), as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		// Unity 3's name for Camera.main.
		public static Camera mainCamera
		{
			get { return main; }
		}

		// Enabled cameras on active objects, by depth.
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (GameObject go in EngineHost.SceneObjects())
					foreach (Camera c in go.GetComponents<Camera>())
						if (c.isActiveAndEnabled)
							found.Add(c);
				found.Sort((a, b) => a.depth.CompareTo(b.depth));
				return found.ToArray();
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float pixelWidth
		{
			get { return pixelRect.width; }
		}

		public float pixelHeight
		{
			get { return pixelRect.height; }
		}

		public float aspect
		{
			get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; }
		}

		// Half the view's height at distance 1 (perspective) or in world units (orthographic).
		float HalfHeight(float distance)
		{
			if (orthographic)
				return orthographicSize;
			return distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half = HalfHeight(local.z);
			if (half == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (half * aspect) * 0.5f, 0.5f + local.y / half * 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float half = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * half * aspect, (position.y - 0.5f) * 2f * half, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}

		// From the near plane through the point: away from the eye (perspective) or straight ahead (orthographic).
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, direction);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}
}
