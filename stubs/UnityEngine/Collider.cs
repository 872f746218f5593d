// Stand-in for Unity's Collider: a shape on a GameObject that physics queries and trigger messages use.
// Each shape answers with its world axis-aligned bounds; there is no finer contact geometry.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		static Collider()
		{
			Physics.Install();
		}

		// The Rigidbody this collider moves with: on its own object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		// World bounds; empty (zero size at the origin) while the collider is off or its object inactive.
		public Bounds bounds
		{
			get
			{
				if (!IsLive())
					return new Bounds(Vector3.zero, Vector3.zero);
				return WorldBounds();
			}
		}

		internal bool IsLive()
		{
			return !_destroyed && enabled && _gameObject != null && _gameObject.activeInHierarchy;
		}

		// The shape's local box (centre and size before the transform's scale and rotation).
		internal virtual Bounds LocalBox()
		{
			return new Bounds(Vector3.zero, Vector3.one);
		}

		// The local box turned and scaled into the world, enclosed in an axis-aligned box.
		internal Bounds WorldBounds()
		{
			Transform t = transform;
			Bounds local = LocalBox();
			Vector3 scale = t.lossyScale;
			Vector3 e = Vector3.Scale(local.extents, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			Quaternion rot = t.rotation;
			Vector3 ax = rot * new Vector3(e.x, 0f, 0f);
			Vector3 ay = rot * new Vector3(0f, e.y, 0f);
			Vector3 az = rot * new Vector3(0f, 0f, e.z);
			Vector3 extents = new Vector3(
				Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
				Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
				Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			return new Bounds(t.TransformPoint(local.center), extents * 2f);
		}
	}
}
