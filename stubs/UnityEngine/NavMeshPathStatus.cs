// Stand-in for Unity's NavMeshPathStatus: whether a path NavMesh.CalculatePath found reaches its target.
namespace UnityEngine
{
	public enum NavMeshPathStatus
	{
		PathComplete,
		PathPartial,
		PathInvalid
	}
}
