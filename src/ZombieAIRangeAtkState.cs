/*
 * Ranged zombie attack state. While it is enabled, it keeps the rigidbody kinematic and calls
 * PredictFaceDir every 0.1 s. Each attack start plays the attack animation and waits startAtkTime.
 * It then fires a pooled bullet from shootPoint carrying atkDmg, dmgEffect and the shooter, and
 * clears animateAtk once the clip's remaining time has passed.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class ZombieAIRangeAtkState : ZombieAIBaseAtkState {
	public GameObject bulletPrefab;
	public Transform shootPoint;
	public int dmgEffect = 0;
	public float startAtkTime = 0;
	
	GameObject bulletInstance;
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	protected override void OnEnable(){
		base.OnEnable();
		rigidbody.isKinematic = true;
		InvokeRepeating("PredictFaceDir", 0f, 0.1f);
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	protected override void OnDisable(){
		rigidbody.isKinematic = false;
		// A blend weight of 0 fades the attack animation out so it does not keep playing after
		// leaving this state.
		animation.Blend(aiController.attackAnim.name, 0);
		CancelInvoke("PredictFaceDir");
		base.OnDisable();
	}
	
	/// <summary>
	/// Raises the start attack event.
	/// </summary>
	protected override void OnStartAttack(){
		base.OnStartAttack();
		StartCoroutine( Shoot() );
	}

	
	IEnumerator Shoot(){
		animation.CrossFade(aiController.attackAnim.name, 0.1f);		
		
		// 时机，考虑在动画的某处
		yield return new WaitForSeconds( startAtkTime );
		// The coroutine keeps running on a disabled component, so this stops a shot from firing if
		// the state ended during the wait.
		if( !enabled ) yield break;
		bulletInstance = GamePool.spawn(bulletPrefab, shootPoint.position, shootPoint.rotation, true);
		bulletInstance.transform.position = shootPoint.position;
		bulletInstance.transform.rotation = shootPoint.rotation;
		Bullet bullet = bulletInstance.GetComponent<Bullet>();
		BulletInfo info = bullet.bulletInfo;
		info.direction = shootPoint.forward;
		info.dmg = atkDmg;
		info.effect = dmgEffect;
		info.shooter = this.gameObject;
		bulletInstance.SetActive(true);
		bullet.destroyOnHit = true;
		bullet.enabled = true;
		
		aiController.PlayZombieSound( aiController.attackSound );
		// Waits out the rest of the clip: a 1.2 s clip with startAtkTime 0.4 waits 0.8 s more
		// before animateAtk is cleared.
		yield return new WaitForSeconds( aiController.attackAnim.length - startAtkTime );
		
		animateAtk = false;
	}
}
