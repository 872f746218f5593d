/*
 * Charge attack. On enable it plays a wind-up clip, times the sprint from the straight-line
 * distance to the target, and starts a coroutine. After holdbackTime the coroutine dashes forward
 * at sprintSpeed for that time and then asks for Chasing. During the dash, Update deals a single
 * hit once the target comes within reach. LateUpdate pins the height to where the charge began.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class ZombieAISprintAtkState : ZombieAIBaseAtkState 
{
	private float sprintTime;

	public float holdbackTime = 1.0f;
	private bool hasApplyAttack = false;
	
	private bool canAttack = false;
	public float sprintSpeed = 14f;

	private float lastY;

	protected override void OnEnable()
	{
		base.OnEnable();
		animation["prepare"].time = 0;
		// The prepare clip plays at 2/holdbackTime speed, so with the default 1 s wind-up it runs
		// at double speed.
		animation["prepare"].speed = 2/holdbackTime;
		animation.Blend("prepare", 1f, 0.1f);
		rigidbody.isKinematic = true;
		if (Controller.Target == null)
		{
			Controller.SetState(ZombieState.Wondering);
			return;
		}
		float distance = (Controller.Target.targetTransform.position - transform.position).magnitude;
		// The sprint time is distance divided by speed. For example, 7 units at 14 gives 0.5 s.
		sprintTime =  distance / sprintSpeed;
		hasApplyAttack = false;
		canAttack = false;
		lastY = transform.position.y;
		StartCoroutine(SprintAttack());
	}

	protected override void Update () 
	{
		if (Controller.Target != null && canAttack && !hasApplyAttack)
		{
			// Reach is 0.8, or the scaled capsule radius plus 0.5 when that radius exceeds 0.8.
			// For example, radius 1.2 gives 1.7. It is compared with Target.Distance, which
			// already subtracts the target's own radius.
			float dis = 0.8f;
			CapsuleCollider capsule = gameObject.GetComponent<CapsuleCollider>();
			if (capsule != null)
			{
				float radius = capsule.radius * gameObject.transform.localScale.x;
				if (radius > dis)
				{
					dis = radius + 0.5f;
				}
			}

			if (Controller.Target.Distance < dis)
			{
				DamageManager.instance.applyDamage(Controller.Target.targetTransform.gameObject, new BuffDmgInfo(atkDmg, BuffTypes.NONE, gameObject, DamageType.Other, 0f));
				// This flag limits each charge to one hit.
				hasApplyAttack = true;
			}
		}
	}

	private void LateUpdate()
	{
		// Y is pinned to the starting height every frame, including while the rigidbody is
		// non-kinematic during the dash.
		transform.position = new Vector3(transform.position.x, lastY, transform.position.z);
	}

	private IEnumerator SprintAttack()
	{
		yield return new WaitForSeconds(holdbackTime);
		if (!enabled) { yield break; }
		animation.CrossFade(aiController.attackAnim.name, 0.1f);
		aiController.PlayZombieSound(aiController.attackSound);
		yield return new WaitForSeconds(0.189f);
		if (!enabled) { yield break; }
		rigidbody.isKinematic = false;
		
		// The clip speed is set so that 0.3 s of the attack clip spans the sprint. For example, a
		// sprintTime of 0.5 gives a speed of 0.6.
		animation[aiController.attackAnim.name].speed = 0.3f/sprintTime;
		aiController.motionController.MoveDir = transform.forward;
		aiController.motionController.WalkSpeed = sprintSpeed;
		canAttack = true;
		yield return new WaitForSeconds(sprintTime);
		if (!enabled) { yield break; }
		aiController.motionController.WalkSpeed = 0f;
		animation[aiController.attackAnim.name].speed = 1;
		
		canAttack = false;
		
		yield return new WaitForSeconds(0.2f);
		if (!enabled) { yield break; }
		rigidbody.isKinematic = false;
		
		if (Controller != null)
		{
			Controller.SetState(ZombieState.Chasing);
		}
	}
}
