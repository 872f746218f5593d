/*
 * Pooled mine that arms its trigger collider startDelay seconds after each activation. When a
 * Zombie-tagged collider enters, it hides its model and particles, spawns an explosion, deals
 * maxDmg with hit-back credited to setter to every Zombie-tagged object within radius, and returns
 * to the pool.
 */
using System.Collections;
using VelteLix;


[UnityEngine.RequireComponent(typeof(UnityEngine.Collider))]
public class Landmine : UnityEngine.MonoBehaviour 
{
	public float startDelay=1;
	public UnityEngine.GameObject explosionPrefab;
	[UnityEngine.HideInInspector]
	public UnityEngine.GameObject setter;
	[UnityEngine.HideInInspector]
	public float radius;
	[UnityEngine.HideInInspector]
	public int maxDmg;
		
	void Start () 
	{
		GetComponent<UnityEngine.Collider>().enabled
			= false;
			
		StartCoroutine(WaitForStart());
	}
	
	/// <summary>
	/// Re-shows the model and particles hidden by the last detonation when a pooled instance is
	/// reactivated.
	/// </summary>
	void OnEnable()
	{
		GetComponentInChildren<UnityEngine.Renderer>().enabled
			= true;
		GetComponentInChildren<UnityEngine.ParticleSystem>().Play();
		GetComponent<UnityEngine.Collider>().enabled
			= false;
			
		// Unity runs OnEnable before Start, so on first activation two arming coroutines run, both
		// enabling the collider after the same delay.
		StartCoroutine(WaitForStart());
	}
	
	void Update()
	{
		
	}
	
	IEnumerator WaitForStart()
	{
		yield return new UnityEngine.WaitForSeconds(startDelay);
		GetComponent<UnityEngine.Collider>().enabled
			= true;
	}
			
	void OnTriggerEnter(UnityEngine.Collider obj) 
	{
		if(obj.tag=="Zombie")
		{
			GetComponentInChildren<UnityEngine.Renderer>().enabled
				= false;
			GetComponentInChildren<UnityEngine.ParticleSystem>().Stop();
			collider.enabled
				= false;
				
			if(explosionPrefab)
			{
				GamePool.spawn(explosionPrefab, transform.position, transform.rotation, true);
			}
			
			
			UnityEngine.GameObject[] zombies = FindTag.instance.finds("Zombie", false);
			// Squared distances avoid square roots; with radius 3, a zombie 2.9 away (8.41 < 9) is
			// hit, while one exactly 3 away is not.
			float radiusSqr = radius * radius;
			foreach(UnityEngine.GameObject zombie in zombies)
			{
				float dSqr = (zombie.transform.position - transform.position).sqrMagnitude;
				
				if(dSqr < radiusSqr)
				{
					DamageManager.instance.applyDamage(zombie, new BuffDmgInfo(maxDmg, BuffTypes.HIT_BACK, setter, DamageType.Skill));
				}
				
			}
			GamePool.despawn(this.gameObject);
			
		}
	}
}
