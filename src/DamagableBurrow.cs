/*
 * Handles a destructible burrow that can be paired with a zombie and explodes when destroyed.
 * Start gives the paired zombie its monster data and starts it idling. On destruction the zombie
 * is switched to its blast-death state with all its colliders off. A pooled explosion is set up
 * with level-scaled knock-back damage before the burrow's own destroy clip plays.
 */
using UnityEngine;
using System.Collections;

//目标打烂之后的爆炸效果
public class DamagableBurrow : DamagableItem {
	public AnimationClip destroyAnim;
	public GameObject effect;
	public GameObject zombieGo;
	public int zombieMonsterID;
	private ZombieAIStateController zombieAIControler;

	public override float Life {
		get {
			return base.Life;
		} 
		set {
			base.Life = value;
			// Strictly below zero the burrow takes its damaged tint and drops its health bar;
			// nulling the fields makes later assignments skip the release.
			if(Life < 0){
				if(mainRender)
					mainRender.material.color = DamagedColor;
				if (healthBar) {
					HealthChange -= healthBar.SetHealth;
					VelteLix.GamePool.despawn(healthBar.gameObject);
					healthBar = null;
					healthBarGo = null;
				}
			}
		}
	}
	void Start () {
		if(zombieGo != null){
			zombieAIControler = zombieGo.GetComponent<ZombieAIStateController>();
			if(zombieAIControler != null){
				Debug.Log("=================start2===============");
				zombieGo.GetComponent<EnemyStatus>().data = StaticGameData.MonsterDatas[zombieMonsterID];
				zombieGo.GetComponent<ZombieAIIdleState>().enabled = true;
			}
		}
	}

	void OnItemDestroyed(GameObject applier) {
		VelteLix.GameUtil.damagableItemDestoryShakeCamera();
		// zombieAIControler is set only by Start when the paired zombie has a state controller, so
		// an unpaired burrow just explodes.
		if( zombieAIControler != null )
		{
			zombieGo.GetComponent<ZombieAIDeadBlastState>().enabled = true;
			zombieAIControler.SetState(ZombieState.DieBlasting);
			gameObject.collider.enabled = false;
			zombieGo.collider.enabled = false;
			Collider[] cols = zombieGo.GetComponentsInChildren<Collider>();
			for (int i = 0; i < cols.Length; ++i )
			{
				if (cols[i] != null) cols[i].enabled = false;
			}
		}
		if(effect)
			VelteLix.GamePool.despawn(effect);
		if(explosionPrefab)
			StartCoroutine(PlayExplosionAnimation(applier));
		PlayDestroySound ();
	}

	public GameObject explosionPrefab;
	public LayerMask dmgLayers;
	public float baseDmg;
	public float explosionHeight;
	IEnumerator PlayExplosionAnimation (GameObject applier) {
		GameObject explosion = VelteLix.GamePool.spawn(explosionPrefab,true);
		explosion.transform.position = transform.position + new Vector3(0.0f,0.2f,0.0f);
		ExplosionDmg script = explosion.GetComponent<ExplosionDmg>();
		if(script == null) script = explosion.AddComponent<ExplosionDmg>();
		script.dmgObjectLayer = dmgLayers;
		// Damage is scaled by the current map level through the same helper used for zombie
		// health, and the applier is kept as the source of the knock-back.
		script.dmgInfo = new BuffDmgInfo(CsConst.CalculateZombieHealth(baseDmg , StaticGameData.GetMapLevel(playerInfo.currentMapID, playerInfo.currentGameMode), 0.8f),
		                                 BuffTypes.HIT_BACK, applier, DamageType.Other, 0);
		script.delayTime = 0.5f;
		// The wait matches the 0.5 set as the explosion's delayTime.
		yield return new WaitForSeconds(0.5f);
		if(destroyAnim)
			animation.Play(destroyAnim.name);
	}
}
