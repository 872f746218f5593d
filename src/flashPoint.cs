using UnityEngine;

/// <summary>
/// A flashing point on the scene map: where it sits on the UI.
/// </summary>
public class flashPoint
{
	public Vector2 position;
}
