// Stand-in for Unity's SkinnedMeshRenderer: a renderer of a skinned mesh; draws nothing.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}
}
