/*
 * Works as a one-hit attack hitbox. It starts disabled, with its collider and effects off.
 * Enabling it turns them on and rearms a single damage application, which the first Player or
 * ZombieTarget trigger contact uses up; disabling it turns them off again.
 */
using VelteLix;
using VelteLix.Dispatcher;
using UnityEngine;


public class ZombieAttackFX : MonoBehaviour
{
	
	

	public AttackFXBillbroad attackFx;
	public GameObject particleFX;
	

	bool hasAppliedDmg = false;
	[HideInInspector]
	public float AtkDmg = 5f;
	private GameObject rootZombie;
	
	void Awake()
	{
		enabled = false;
		GetComponent<Collider>().enabled = false;
		
		
		if(attackFx){
			attackFx.gameObject.SetActive(false);
			attackFx.enabled = false;
		}
		if(particleFX){
			particleFX.SetActive(false);
		}

	}

	void OnEnable()
	{	
		// The owning zombie root is looked up once and reused as the damage source.
		if(rootZombie == null){
			rootZombie = CommonFunction.FindParentPlayerGo(gameObject);
		}
		
		hasAppliedDmg = false;
		
		if(attackFx){
			attackFx.gameObject.SetActive(true);
			attackFx.enabled = true;
		}
		if(particleFX){
			particleFX.SetActive(true);
		}
		GetComponent<Collider>().enabled = true;
	}

	void OnDisable()
	{
		if(attackFx){
			attackFx.gameObject.SetActive(false);
			attackFx.enabled = false;
		}
		if(particleFX){
			particleFX.SetActive(false);
		}
		GetComponent<Collider>().enabled = false;

	}

	void OnTriggerEnter(Collider other)
	{
		// At most one hit per enable; OnEnable resets the flag.
		if(!hasAppliedDmg)
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "ZombieTarget")
		{
			DamageManager.instance.applyDamage(other.gameObject, new BuffDmgInfo(AtkDmg, BuffTypes.NONE, this.rootZombie, DamageType.Other));
			hasAppliedDmg = true;
		}
	}
}
