using UnityEngine;

public class CameraFollow : MonoBehaviour {
    public Transform player; // player
    public Transform target;
    public float maxDistance;    
    public float maxHeight;    
    public float lookAtH;

	public float distance = 30;
	public float height = 30;
	public float damping = 6.0f;
    private void Awake()
    {
        VelteLix.GameData.zombieCameraFollow = this;
    }
	void  LateUpdate ()
	{
        if (player == null || target == null)
            return;
        // The target is snapped onto the player every frame, so the camera follows the player but
        // uses the target's yaw.
        target.transform.position = player.transform.position;
        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        currentRotationAngle = wantedRotationAngle;
        currentHeight = wantedHeight;

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // Set the position of the camera on the x-z plane to:
        transform.position = target.position;
        // Offsets backwards along that yaw. For example, yaw 0 and distance 30 put the camera 30
        // units towards -z.
        transform.position -= currentRotation * Vector3.forward * distance;
        // distance meters behind the target

        // Set the height of the camera

        Vector3 SetPosition = transform.position;

        // The height is fixed to target y plus height, with no damping.
        SetPosition.y = currentHeight;

        transform.position = SetPosition;

        Vector3 targetPosition = target.position;
        // Aims lookAtH above the target rather than at its pivot.
        targetPosition.y += lookAtH;

        transform.LookAt(targetPosition);
	}
	
}
