/*
 * Stunning area blast: each enable sets time to 1.5 and builds hit-back damage credited to player.
 * Each zombie reached that is not underground or dying gets a stun of value 3 before the base
 * damage runs.
 */
using UnityEngine;

public class RebirthAOE : ExplosionDmg {

	public GameObject player;
	public float dmg = 200;
	private GameObject colliderObj;
	
	protected override void OnEnable()
	{
		time = 1.5f;
		dmgInfo = new BuffDmgInfo(dmg, BuffTypes.HIT_BACK, player,DamageType.Other);
		Debug.Log("[RebirthAOE] Start Rebirth");
	}
 
	protected override void AffectZombie(GameObject zombie)
	{
		// With no player the zombie is skipped entirely, base damage included.
		if(player == null){
			return;
		}
		Debug.Log("[RebirthAOE] Affect " + zombie.name);
		ZombieState state = zombie.GetComponent<ZombieAIStateController>().CurrentState;
		if(state !=ZombieState.UnderGround && state!= ZombieState.Dying && state!=ZombieState.DieBlasting)
		{
	    	StunBuff stun = new  StunBuff(zombie.GetComponent<ZombieBuffManager>());
			stun.buffValue = 3;
			zombie.GetComponent<ZombieBuffManager>().AddBuff(stun);
		}
		base.AffectZombie(zombie);
	}
}
