/*
 * Attack state that chooses melee or ranged for each attack. When an attack starts, a target
 * within meleeAtkRange gets a melee swing, and any farther target gets a missile. While enabled,
 * PredictFaceDir runs every 0.1 s. Each coroutine re-checks enabled after waiting, so leaving the
 * state mid-attack stops it. Each coroutine clears animateAtk at its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieAIMultiAtkState : ZombieAIBaseAtkState 
{
	public Transform misslePoint;
	public GameObject misslePrefab;
	public ZombieAttackFX meleeAtkScript;
	public float meleeAtkRange = 2.3f;
	public float meleeAtkDmgPer = 1.5f;
    public bool BulletLookAtTarget = false;

	protected override void Awake()
	{
		base.Awake();
		meleeAtkScript.enabled = false;
	}
	
	protected override void OnEnable()
	{
		// Putting attack_02 on attack_01's layer lets StopSameLayer in either cross-fade stop the
		// other clip.
		animation["attack_02"].layer = animation["attack_01"].layer;
		rigidbody.isKinematic = true;
		// Melee damage is the base damage scaled, for example 20 * 1.5 = 30.
		meleeAtkScript.AtkDmg = atkDmg * meleeAtkDmgPer;
		InvokeRepeating("PredictFaceDir", 0, 0.1f);
		
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		rigidbody.isKinematic = false;
		meleeAtkScript.enabled = false;
		animation.Blend(aiController.attackAnim.name, 0f);
		CancelInvoke("PredictFaceDir");
	}

	protected override void OnStartAttack()
	{
		base.OnStartAttack();
		
		if (Controller.Target.Distance <= meleeAtkRange) 
		{
			StartCoroutine(Attack());
		}
		else 
		{
			StartCoroutine(FireMissle());
		}
	}

	private IEnumerator FireMissle()
	{
		animation.CrossFade("attack_02", 0.1f, PlayMode.StopSameLayer);
		yield return new WaitForSeconds(0.18f); //0.1*1.8
		// The missile is skipped if the state was left or the target was lost during the 0.18 s
		// wind-up.
		if (!enabled || Controller.Target == null) { yield break; }
		GameObject missle = VelteLix.GamePool.spawn(misslePrefab, true);
		missle.transform.position = misslePoint.position;
        if (BulletLookAtTarget)
        {
            Vector3 targetPos = Controller.Target.targetTransform.position;
            // The aim point is flattened to the missile's height, so LookAt only turns it
            // horizontally.
            targetPos.y = missle.transform.position.y;
            missle.transform.LookAt(targetPos);
        }
        else
        {
            missle.transform.rotation = Quaternion.LookRotation(toTargetDir);
        } 
		ZombieMissle script = missle.GetComponent<ZombieMissle>();
		script.target = Controller.Target.targetTransform.gameObject;
		script.applier = gameObject;
		script.dmg = atkDmg;

		yield return new WaitForSeconds(0.7f);
		animateAtk = false;
	}

	private IEnumerator Attack()
	{
		animation.CrossFade("attack_01", 0.1f, PlayMode.StopSameLayer);
		yield return new WaitForSeconds(0.2f);
		if (!enabled) { yield break; }
		// The melee hit window opens 0.2 s into the swing and stays open for 0.3 s. The full swing
		// lasts about 0.89 s.
		meleeAtkScript.enabled = true;
		yield return new WaitForSeconds(0.3f);
		meleeAtkScript.enabled = false;
		yield return new WaitForSeconds(0.39f);
		animateAtk = false;
	}
}
