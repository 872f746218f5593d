/*
 * Pooled explosion that can deal damage only during a short window. On enable it sets a lifetime
 * from the particle duration, the emitter's `maxEnergy` or 3 s, plus `delayTime`, and disables the
 * collider. A coroutine then turns the collider on after `delayTime` for 0.2 s. Triggers in that
 * window on `dmgObjectLayer` send Player-tagged objects `playerDmgInfo` and Zombie-tagged ones
 * `dmgInfo`, both as hit-back damage, and `Update` returns the object to `GamePool` once the
 * lifetime runs out.
 */
using UnityEngine;
using System.Collections;

public class ExplosionDmg : MonoBehaviour {
	public LayerMask dmgObjectLayer;
	public BuffDmgInfo dmgInfo;
	//特殊处理玩家的伤害
	public BuffDmgInfo playerDmgInfo;
	public float expRange;
	public float delayTime;
	protected float time;
	ParticleSystem particleSystem;
	ParticleEmitter particleEmitter;
	
	protected virtual void OnEnable () {
		if (particleSystem == null) 
			particleSystem = GetComponent<ParticleSystem>();
		if (particleEmitter == null)
			particleEmitter = GetComponent<ParticleEmitter>();
		if(particleSystem)
			time = particleSystem.duration;
		else if (particleEmitter)
			time = particleEmitter.maxEnergy;
		else
			time = 3.0f;
		// The delay is added so the effect outlives its delayed damage window; e.g. duration 2 and
		// delay 0.5 despawn after 2.5 s.
		time += delayTime;
        if (this.collider == null)
            Debug.Log(this.gameObject.name + " collider is null");
        else
    		this.collider.enabled = false;
		StartCoroutine(DestroyTrigger());
	}
	
	void Update () 
	{
		time -= Time.deltaTime;
		if(time < 0)
		{
			VelteLix.GamePool.despawn(gameObject);
			return;
		}
	}
	
	protected IEnumerator DestroyTrigger()
	{
		yield return new WaitForSeconds(delayTime);
        if (this.collider == null)
            Debug.Log(this.gameObject.name + " collider is null");
        else
		    this.collider.enabled = true;
		yield return new WaitForSeconds(0.2f);
		if(this.collider)
			this.collider.enabled = false;
	}
		
	protected virtual void OnTriggerEnter(Collider other)
	{
		int targetLayer = 1 << other.gameObject.layer;
		// A collider's layer counts only if its bit is set in the mask; e.g. layer 8 tests bit
		// value 256.
		if((targetLayer & dmgObjectLayer.value) > 0)
		{
			// A player is damaged only when `playerDmgInfo` is set; otherwise the Zombie branch
			// does not match either and the player is ignored.
			if(other.tag == "Player" && playerDmgInfo != null)
				AffectCharacter(other.gameObject);
			else if(other.tag == "Zombie")
				AffectZombie(other.gameObject);
		}
	}
	
	protected virtual void AffectZombie (GameObject zombie) {
        // Damage, applier and damage type come from `dmgInfo`, but the buff is always `HIT_BACK`.
        BuffDmgInfo bdi = new BuffDmgInfo(dmgInfo.dmg, BuffTypes.HIT_BACK, dmgInfo.applier, dmgInfo.dmgType, 0);
        VelteLix.DamageManager.instance.applyDamage(zombie, bdi);
	}
	
	protected virtual void AffectCharacter (GameObject character) {
        BuffDmgInfo bdi = new BuffDmgInfo(playerDmgInfo.dmg, BuffTypes.HIT_BACK, playerDmgInfo.applier, playerDmgInfo.dmgType, 0);
        VelteLix.DamageManager.instance.applyDamage(character, bdi);
    }
	
}
