// Stand-in for Unity's CombineInstance: one mesh part (mesh, sub-mesh, matrix) for Mesh.CombineMeshes.
namespace UnityEngine
{
	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}
}
