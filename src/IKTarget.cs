using UnityEngine;

/// <summary>
/// Upper-body aim of a hero. While aimIKEnabled and not close, the aim point (AimIKTarget) sits
/// at lookAtPosition, bullets fly toward it and the spine bone, if set, turns the gun toward it.
/// close turns the aim off, so bullets fly straight out of the muzzle.
/// </summary>
public class IKTarget : MonoBehaviour
{
	public bool aimIKEnabled;
	public bool close;
	public Vector3 lookAtPosition;
	/// <summary>
	/// The muzzle of the gun held; set by the weapon and the controller.
	/// </summary>
	public GameObject qiangKou;
	/// <summary>
	/// Bone turned toward the aim point; may be left empty.
	/// </summary>
	public Transform spine;
	/// <summary>
	/// The aim point; made on Awake when not set.
	/// </summary>
	public GameObject AimIKTarget;

	public Transform target
	{
		get { return AimIKTarget.transform; }
	}

	void Awake()
	{
		if (AimIKTarget == null)
		{
			AimIKTarget = new GameObject("AimIKTarget");
			AimIKTarget.transform.position = transform.position + transform.forward * 2f;
		}
	}

	void OnDestroy()
	{
		if (AimIKTarget != null)
		{
			Destroy(AimIKTarget);
		}
	}

	void LateUpdate()
	{
		if (!aimIKEnabled || close)
		{
			return;
		}
		UpdateAim();
	}

	/// <summary>
	/// Opens the aim again and puts the aim point at lookAtPosition at once, after a gun change or
	/// a new target.
	/// </summary>
	public void refreshBulletTarget()
	{
		close = false;
		UpdateAim();
	}

	private void UpdateAim()
	{
		if (lookAtPosition == Vector3.zero)
		{
			return;
		}
		AimIKTarget.transform.position = lookAtPosition;
		if (spine != null)
		{
			Vector3 dir = lookAtPosition - spine.position;
			if (dir != Vector3.zero)
			{
				spine.rotation = Quaternion.LookRotation(dir);
			}
		}
	}
}
