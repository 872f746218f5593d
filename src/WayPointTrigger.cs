/*
 * Marks a waypoint: when the player enters its box collider, it passes its index to the
 * destination manager and then turns its collider off so it fires only once.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class WayPointTrigger : MonoBehaviour {
	// 路点编号
	[HideInInspector]
	public int index = 0;
	// 路点管理器引用
	[HideInInspector]
	public DestinationTrigger destination;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag != "Player"){
			return;
		}
		
		destination.SetInstructionTransform(index);
		//触碰后禁用碰撞器  重新计算路径到这个点
		this.collider.enabled = false;
	}
}
