using UnityEngine;

/// <summary>
/// A health bar floating over a zombie or a damagable object. It keeps itself at followTransform
/// and shows the health share by the width of its bar child.
/// </summary>
public class HealthBar : MonoBehaviour
{
	public Transform followTransform;
	/// <summary>
	/// The filled part; its x scale is the health share.
	/// </summary>
	public Transform bar;
	public Vector3 offset = new Vector3(0, 0.3f, 0);

	/// <summary>
	/// Takes the health share from 0 to 1; values outside are clamped.
	/// </summary>
	public void SetHealth(float percent)
	{
		if (bar != null)
		{
			Vector3 scale = bar.localScale;
			scale.x = Mathf.Clamp01(percent);
			bar.localScale = scale;
		}
	}

	void LateUpdate()
	{
		if (followTransform == null)
		{
			return;
		}
		transform.position = followTransform.position + offset;
	}
}
