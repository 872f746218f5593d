// Stand-in for Unity's MeshRenderer: shows the MeshFilter's mesh with its materials; draws nothing.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
