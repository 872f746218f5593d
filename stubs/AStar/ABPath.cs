// Stand-in for the A* Pathfinding Project's ABPath: a path from a start point to an end point,
// through the node centres between the walkable nodes nearest to each.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class ABPath : Path
	{
		public Vector3 startPoint;
		public Vector3 endPoint;

		public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			ABPath path = new ABPath();
			path.startPoint = start;
			path.endPoint = end;
			path.callback = callback;
			path.vectorPath = new List<Vector3>();
			return path;
		}

		internal override void Calculate(GridGraph graph)
		{
			vectorPath = new List<Vector3>();
			GraphNode startNode = graph != null ? graph.GetNearestWalkable(startPoint) : null;
			GraphNode endNode = graph != null ? graph.GetNearestWalkable(endPoint) : null;
			List<GraphNode> nodes = startNode != null && endNode != null ? graph.FindPath(startNode, endNode) : null;
			if (nodes == null)
			{
				error = true;
				return;
			}
			for (int i = 0; i < nodes.Count; i++)
			{
				vectorPath.Add(nodes[i].position);
			}
		}
	}
}
