// Stand-in for Unity's NavMeshPath: the corner points of a path NavMesh.CalculatePath found.
namespace UnityEngine
{
	public sealed class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
	}
}
