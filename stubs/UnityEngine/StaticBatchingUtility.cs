// Stand-in for Unity's StaticBatchingUtility: marks the mesh renderers below an object as one
// static batch (nothing is drawn, so there is nothing to merge).
namespace UnityEngine
{
	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot)
		{
			foreach (MeshRenderer r in staticBatchRoot.GetComponentsInChildren<MeshRenderer>(true))
				r.isPartOfStaticBatch = true;
		}
	}
}
