using UnityEngine;

/// <summary>
/// OnGUI drawing helpers: coordinates are written for a 1024 x 768 screen and scaled to the real
/// one.
/// </summary>
public class CsGUI
{
	public const float DesignWidth = 1024f;
	public const float DesignHeight = 768f;

	public static float CX(float x)
	{
		return x * Screen.width / DesignWidth;
	}

	public static float CY(float y)
	{
		return y * Screen.height / DesignHeight;
	}

	public static Rect CRect(float x, float y, float width, float height, UIRelative relative)
	{
		return new Rect(CX(x), CY(y), CX(width), CY(height));
	}

	/// <summary>
	/// Between two rectangles by t, clamped to 0..1.
	/// </summary>
	public static Rect LerpRect(Rect from, Rect to, float t)
	{
		t = Mathf.Clamp01(t);
		return new Rect(Mathf.Lerp(from.x, to.x, t), Mathf.Lerp(from.y, to.y, t),
			Mathf.Lerp(from.width, to.width, t), Mathf.Lerp(from.height, to.height, t));
	}
}
