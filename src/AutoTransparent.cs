using UnityEngine;

/// <summary>
/// A piece of scenery that turns see-through while it stands between the camera and the hero:
/// SetMat(true) lowers the alpha of its material to transparentAlpha, SetMat(false) restores it.
/// </summary>
public class AutoTransparent : MonoBehaviour
{
	public float transparentAlpha = 0.3f;

	private bool _transparent;
	private Color _oldColor;

	public void SetMat(bool transparent)
	{
		if (renderer == null || renderer.material == null || transparent == _transparent)
		{
			return;
		}
		_transparent = transparent;
		if (transparent)
		{
			_oldColor = renderer.material.color;
			Color color = _oldColor;
			color.a = transparentAlpha;
			renderer.material.color = color;
		}
		else
		{
			renderer.material.color = _oldColor;
		}
	}
}
