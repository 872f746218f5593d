/*
 * Follower movement state: the remaining waypoints plus the leg distance, target and start point
 * that setRunningDir records for each waypoint.
 */
using System.Collections.Generic;
using VelteLix;

public class FollowAIBean
{
	public List<UnityEngine.Vector3> path;
	public string status = string.Empty;
	
	public UnityEngine.Vector3 moveTargetPosition = UnityEngine.Vector3.zero;
	
	// 到达上一个结点时结点距离
	public float pathNodeDistance;
	// 到达上一个结点时距离目标结点的目标
	public UnityEngine.Vector3 pathNodeDestPostion = UnityEngine.Vector3.zero;
	// 到达上一个结点时的位置
	public UnityEngine.Vector3 pathNodeSrcPostion = UnityEngine.Vector3.zero;
	
	
	
	public FollowAIBean()
	{
	}
}
