using UnityEngine;

/// <summary>
/// The slash of a zombie's attack: a flat effect that always faces the camera and grows from
/// startScale to endScale over growTime each time it is enabled.
/// </summary>
public class AttackFXBillbroad : MonoBehaviour
{
	public float startScale = 0.5f;
	public float endScale = 1f;
	public float growTime = 0.2f;

	private float _startTime;

	void OnEnable()
	{
		_startTime = Time.time;
		transform.localScale = Vector3.one * startScale;
	}

	void LateUpdate()
	{
		Camera cam = Camera.main;
		if (cam != null)
		{
			transform.rotation = cam.transform.rotation;
		}
		float t = growTime > 0 ? Mathf.Clamp01((Time.time - _startTime) / growTime) : 1f;
		transform.localScale = Vector3.one * Mathf.Lerp(startScale, endScale, t);
	}
}
