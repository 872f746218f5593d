// Stand-in for Unity's CharacterController: an upright capsule collider with its radius, height and centre.
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		internal override Bounds LocalBox()
		{
			return CapsuleCollider.CapsuleBox(center, radius, height, 1);
		}
	}
}
