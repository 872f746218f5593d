// Stand-in for the A* Pathfinding Project's GraphNode: one cell of the grid, with its world position
// and whether units may walk on it.
using UnityEngine;

namespace Pathfinding
{
	public class GraphNode
	{
		public Vector3 position;

		// Cell indices in the grid: x along the width, z along the depth.
		internal int x;
		internal int z;

		private bool _walkable;

		public bool Walkable
		{
			get { return _walkable; }
			set { _walkable = value; }
		}
	}
}
