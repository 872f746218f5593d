// Stand-in for Unity's SphereCollider: a sphere of the given radius; physics uses its enclosing box.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Bounds LocalBox()
		{
			return new Bounds(center, Vector3.one * (radius * 2f));
		}
	}
}
