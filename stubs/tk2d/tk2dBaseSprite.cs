// Stand-in for 2D Toolkit's tk2dBaseSprite: a sprite drawn in the world. It keeps the size of its
// sprite and its scale, which give its bounds.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	// Size of the sprite in world units at scale 1, from its sprite collection.
	[SerializeField] private Vector2 spriteSize = Vector2.one;
	[SerializeField] private Vector3 _scale = Vector3.one;

	/// <summary>
	/// The sprite's bounds in local space, centred on the object.
	/// </summary>
	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(spriteSize.x * Mathf.Abs(_scale.x), spriteSize.y * Mathf.Abs(_scale.y), 0f));
	}
}
