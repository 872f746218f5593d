// Stand-in for the A* Pathfinding Project's Path: one path request, its result points, its id and
// whether it failed.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public abstract class Path
	{
		private static ushort _nextPathID = 0;

		public bool error;
		public List<Vector3> vectorPath;
		public ushort pathID;
		public OnPathDelegate callback;

		protected Path()
		{
			// Ids run 1..65535 and wrap; 0 stays free to mean "no path".
			_nextPathID++;
			if (_nextPathID == 0)
				_nextPathID = 1;
			pathID = _nextPathID;
		}

		/// <summary>
		/// Works the path out on the graph; sets error when it cannot.
		/// </summary>
		internal abstract void Calculate(GridGraph graph);

		public virtual void Reset()
		{
			error = false;
			vectorPath = new List<Vector3>();
		}
	}
}
