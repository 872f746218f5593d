/*
 * Behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class SaveModeTimeOut : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
