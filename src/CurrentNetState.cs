using UnityEngine;
using System.Net.Sockets;

/// <summary>
/// Holds no state and does nothing each frame.
/// </summary>
public class CurrentNetState : MonoBehaviour {
	public CurrentNetState () {
		
	}
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {

	}

}
