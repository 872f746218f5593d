using UnityEngine;

/// <summary>
/// Tells whether its object is seen by a camera; shown weapon items sit in a container that
/// carries it.
/// </summary>
public class IsInScreen : MonoBehaviour
{
	public bool inScreen = false;

	void OnBecameVisible()
	{
		inScreen = true;
	}

	void OnBecameInvisible()
	{
		inScreen = false;
	}
}
