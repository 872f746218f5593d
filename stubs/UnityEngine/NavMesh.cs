// Stand-in for Unity's NavMesh. The stand-in scenes have no baked navigation mesh: the open
// ground is taken as walkable, so a path is the straight line between the points unless a solid
// (non-trigger) collider stands across it.
namespace UnityEngine
{
	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
		{
			Vector3 d = targetPosition - sourcePosition;
			Ray ray = new Ray(sourcePosition, d);
			foreach (Collider c in Physics.LiveColliders())
			{
				RaycastHit hit;
				if (!c.isTrigger && Physics.RaycastCollider(c, ray, d.magnitude, out hit))
				{
					path.corners = new Vector3[0];
					path.status = NavMeshPathStatus.PathInvalid;
					return false;
				}
			}
			path.corners = new Vector3[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
	}
}
