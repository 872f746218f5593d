using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// The scene's main object: it puts itself in Main.instance, loads the scene's walkable grid,
	/// runs coroutines for code that has no object of its own, and finds the walkable ground around
	/// a point.
	/// </summary>
	public class MainTick : MonoBehaviour
	{
		/// <summary>
		/// Path cost of one step to a next cell, as the path finder counts it.
		/// </summary>
		private const int StepCost = 1000;

		void Awake()
		{
			Main.instance.mainTick = this;
		}

		/// <summary>
		/// Loads the walkable grid of the level this object came with, once the scene's AstarPath
		/// is awake.
		/// </summary>
		void Start()
		{
			AStarManager.instance.loadSceneWalkable(Application.loadedLevelName);
		}

		void OnDestroy()
		{
			if (Main.instance.mainTick == this)
			{
				Main.instance.mainTick = null;
			}
		}

		/// <summary>
		/// Calls method with data "path": the centres of the walkable cells reachable from pos
		/// within searchLength path cost (1000 a cell), pos's own cell first.
		/// </summary>
		public void searchRangePath(Vector3 pos, int searchLength, Dispatcher.Method method)
		{
			List<Vector3> path = new List<Vector3>();
			float cell = GameConstants.cellWidth;
			Vector3 start = AStarManager.instance.getNearest(pos);
			if (cell > 0f && AStarManager.instance.isWalkable(start))
			{
				// Breadth first over the four neighbours, so each cell gets its fewest steps.
				Dictionary<Vector2, int> costMap = new Dictionary<Vector2, int>();
				Queue<Vector3> queue = new Queue<Vector3>();
				costMap[new Vector2(start.x, start.z)] = 0;
				queue.Enqueue(start);
				Vector3[] steps = { new Vector3(cell, 0, 0), new Vector3(-cell, 0, 0), new Vector3(0, 0, cell), new Vector3(0, 0, -cell) };
				while (queue.Count > 0)
				{
					Vector3 current = queue.Dequeue();
					path.Add(current);
					int cost = costMap[new Vector2(current.x, current.z)] + StepCost;
					if (cost > searchLength)
					{
						continue;
					}
					for (int i = 0; i < steps.Length; ++i)
					{
						Vector3 next = current + steps[i];
						Vector2 key = new Vector2(next.x, next.z);
						if (costMap.ContainsKey(key) || !AStarManager.instance.isWalkable(next))
						{
							continue;
						}
						costMap[key] = cost;
						queue.Enqueue(next);
					}
				}
			}
			if (method != null)
			{
				Events evt = new Events();
				evt.data.put("path", path);
				method(evt);
			}
		}
	}
}
