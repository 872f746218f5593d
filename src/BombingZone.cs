/*
 * Rains pooled missiles onto random points of a square around this object for duration seconds,
 * then returns itself to the pool. OnEnable resets the timer, fixes one heading shared by every
 * missile and starts the firing coroutine, while Update advances the timer that the coroutine
 * polls.
 */
using System.Collections;
using VelteLix;

public class BombingZone : UnityEngine.MonoBehaviour {
	
	public UnityEngine.GameObject MisslePrefab;
	public float dmgPerMissle = 100;
	public float frequency = 0.1f;
	public float duration = 3;
	
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject setter;
	public UnityEngine.LayerMask dmgLayers;
	public float areaSize;
	private float timeCount;
	private UnityEngine.Quaternion q;
	
	private void OnEnable()
	{
		timeCount = 0;
		// The direction is given in camera space, so every missile flies down and away relative to
		// the current view.
		UnityEngine.Vector3 vCamUp = UnityEngine.Camera.mainCamera.transform.TransformDirection(new UnityEngine.Vector3(0.5f, -1, 1));
		q = UnityEngine.Quaternion.LookRotation(vCamUp);
		StartCoroutine(RandomFireMissle());
	}
	
	private void Update()
	{
		timeCount += UnityEngine.Time.deltaTime;
	}
	
	private IEnumerator RandomFireMissle()
	{
		// The check comes before each spawn, so roughly duration / frequency missiles fire, e.g. 3
		// / 0.1 gives about 30.
		while(timeCount < duration)
		{
			UnityEngine.GameObject missle = GamePool.spawn(MisslePrefab, RandomPosition(), q, true);
			Missle script = missle.GetComponent<Missle>();
			script.dmgLayers = this.dmgLayers;
			script.info = new BuffDmgInfo(dmgPerMissle, BuffTypes.HIT_BACK, setter, DamageType.Other);
			yield return new UnityEngine.WaitForSeconds(frequency);	
		}
		
		GamePool.despawn(this.gameObject);
	}
	
	private UnityEngine.Vector3 RandomPosition()
	{
		// y stays at this object's height; x and z each fall within plus or minus areaSize of it.
		return new UnityEngine.Vector3(UnityEngine.Random.Range(transform.position.x - areaSize, transform.position.x + areaSize), transform.position.y, 
			UnityEngine.Random.Range(transform.position.z - areaSize, transform.position.z + areaSize));
	}
}
