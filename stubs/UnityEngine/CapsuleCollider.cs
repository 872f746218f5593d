// Stand-in for Unity's CapsuleCollider: a capsule along an axis (0 x, 1 y, 2 z); physics uses its enclosing box.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Bounds LocalBox()
		{
			return CapsuleBox(center, radius, height, direction);
		}

		internal static Bounds CapsuleBox(Vector3 center, float radius, float height, int direction)
		{
			Vector3 size = Vector3.one * (radius * 2f);
			size[direction] = Mathf.Max(height, radius * 2f);
			return new Bounds(center, size);
		}
	}
}
