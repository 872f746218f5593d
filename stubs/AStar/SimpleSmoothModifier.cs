// Stand-in for the A* Pathfinding Project's SimpleSmoothModifier: rounds a path off by cutting its
// segments into short pieces and pulling each inner point towards the middle of its neighbours.
using System.Collections.Generic;
using UnityEngine;

public class SimpleSmoothModifier : MonoBehaviour
{
	// Longest piece a segment is cut into before smoothing.
	public float maxSegmentLength = 2f;
	public int iterations = 2;
	// How far (0..1) a point moves towards its neighbours' middle on each iteration.
	public float strength = 0.5f;

	/// <summary>
	/// A new, smoothed list; the first and last points stay where they are.
	/// </summary>
	public List<Vector3> SmoothSimple(List<Vector3> path)
	{
		if (path == null || path.Count <= 2)
			return path;
		List<Vector3> points = new List<Vector3>();
		points.Add(path[0]);
		for (int i = 1; i < path.Count; i++)
		{
			Vector3 from = path[i - 1];
			Vector3 to = path[i];
			int pieces = maxSegmentLength > 0 ? Mathf.Max(1, Mathf.CeilToInt(Vector3.Distance(from, to) / maxSegmentLength)) : 1;
			for (int j = 1; j <= pieces; j++)
			{
				points.Add(Vector3.Lerp(from, to, (float)j / pieces));
			}
		}
		for (int it = 0; it < iterations; it++)
		{
			Vector3[] before = points.ToArray();
			for (int i = 1; i < before.Length - 1; i++)
			{
				Vector3 middle = (before[i - 1] + before[i + 1]) * 0.5f;
				points[i] = Vector3.Lerp(before[i], middle, strength);
			}
		}
		return points;
	}
}
