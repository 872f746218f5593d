/*
 * On Start, sets this object's local pose from the inverse of gunHandlePoint's local rotation and
 * its negated, transformed local position.
 */
using UnityEngine;

public class WeaponBonding : MonoBehaviour {
	
	public Transform gunHandlePoint;
	// Use this for initialization
	void Start () {
		transform.localRotation = Quaternion.Inverse(gunHandlePoint.localRotation);
		transform.localPosition = -gunHandlePoint.TransformDirection(gunHandlePoint.localPosition);
	}
}
