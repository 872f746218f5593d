// Stand-in for the A* Pathfinding Project's AstarData: the graphs that AstarPath searches, loaded
// from saved bytes.
using System.Collections.Generic;

namespace Pathfinding
{
	public class AstarData
	{
		public List<GridGraph> graphs = new List<GridGraph>();

		// Shortcut to the first grid graph, set by UpdateShortcuts.
		public GridGraph gridGraph;

		/// <summary>
		/// Replaces the graphs with the one saved in the bytes (format: GridGraph.Deserialize).
		/// </summary>
		public void DeserializeGraphs(byte[] bytes)
		{
			graphs.Clear();
			graphs.Add(GridGraph.Deserialize(bytes));
			UpdateShortcuts();
		}

		public void UpdateShortcuts()
		{
			gridGraph = graphs.Count > 0 ? graphs[0] : null;
		}
	}
}
