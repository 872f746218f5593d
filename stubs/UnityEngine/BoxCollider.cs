// Stand-in for Unity's BoxCollider: a box of the given size around the given local centre.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds LocalBox()
		{
			return new Bounds(center, size);
		}
	}
}
