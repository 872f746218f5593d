/// <summary>
/// Turret that spins about its local up axis while it has no target, stops its animation on
/// choosing one and plays it when firing.
/// </summary>
public class AutoMachineGun : AutoTurretAI 
{
	void Start() 
	{
		this.InitBulletSpawner();
		
		this.rotateTransform = transform;
	}
			
	void Update ()
	{
		ActiveUpdate();
		
		if(!target)
			transform.RotateAroundLocal(UnityEngine.Vector3.up, UnityEngine.Time.deltaTime);
	}
	
	protected override void OnDetermineTarget() 
	{
		animation.Stop();
	}
			
	protected override void OnOpenFire() 
	{
		animation.Play();
	}
}
