// Stand-in for the A* Pathfinding Project's AstarPath: the scene's pathfinding component. Paths
// started with StartPath are worked out on the next frame and handed to their callbacks.
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public AstarData astarData = new AstarData();
	public PathLog logPathResults = PathLog.Normal;

	private readonly Queue<Path> _pathQueue = new Queue<Path>();

	static AstarPath()
	{
		EngineHost.ResetHooks.Add(() => active = null);
	}

	protected void Awake()
	{
		active = this;
	}

	protected void OnDestroy()
	{
		if (active == this)
			active = null;
	}

	public static void StartPath(Path p)
	{
		if (active == null)
		{
			Debug.LogError("There is no AstarPath object in the scene");
			return;
		}
		active._pathQueue.Enqueue(p);
	}

	public NNInfo GetNearest(Vector3 position)
	{
		if (astarData.gridGraph == null)
			return new NNInfo(null);
		return astarData.gridGraph.GetNearest(position);
	}

	public void UpdateGraphs(Bounds bounds)
	{
		if (astarData.gridGraph != null)
			astarData.gridGraph.UpdateArea(bounds);
	}

	protected void Update()
	{
		// Only the paths queued before this frame run now; callbacks may queue new ones.
		int count = _pathQueue.Count;
		for (int i = 0; i < count; i++)
		{
			Path p = _pathQueue.Dequeue();
			p.Calculate(astarData.gridGraph);
			if (logPathResults != PathLog.None)
				Debug.Log("Path " + p.pathID + (p.error ? " failed" : " completed: " + p.vectorPath.Count + " nodes"));
			if (p.callback != null)
				p.callback(p);
		}
	}
}
