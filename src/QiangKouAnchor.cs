using UnityEngine;

/// <summary>
/// 枪口：marks the muzzle of a gun; bullets and flashes start at its position and fly along its
/// forward.
/// </summary>
public class QiangKouAnchor : MonoBehaviour
{
	/// <summary>
	/// Muzzle point in the gun's local space.
	/// </summary>
	public Vector3 offset = Vector3.zero;

	public Vector3 position
	{
		get { return transform.TransformPoint(offset); }
	}

	public Vector3 forward
	{
		get { return transform.forward; }
	}
}
