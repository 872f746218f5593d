/*
 * Knock-down reaction. StartState pushes the zombie a short random distance and plays the
 * fall-back clip. Update then steps through the back, pause and forward phases, calls StopState
 * and asks for Idle. A hit during the back or pause phase does not push again. During the pause it
 * restarts the pause timer and the clip. Physics stays kinematic and the collider stays a trigger
 * for the whole reaction. StopState restores both and frees the movement motor.
 */
using UnityEngine;

public class ZombieAIOnHitFallState : ZombieAIState 
{
	private float timeStamp = 0f;
	private float pauseDelay;
	private float force = 80f;
	private float upForce = 0.1f;
	
	private HitFallState step = HitFallState.none;

	private int hitBackCount = 0;

	private float moveSpeed = 8f;
	private float bodyRadius = 0f;
    private int sameHitCount = 0;

	private float _startTime;

	void Awake ()
	{
		Init(ZombieState.HitFall);
	}

	void OnEnable()
	{
	}

    public float startTime
    {
        get { return _startTime; }
    }

	public override void SameStateStart()
	{
	}

	public override void StartState(bool sameStateStart = false)
	{
		base.StartState(sameStateStart);

		// The push goes along -toDir, which is damagerDirection flattened to the ground. With no
		// known direction the zombie falls back along -forward.
		Vector3 toDir = transform.forward;
		if (damagerDirection != Vector3.zero) 
		{
			damagerDirection.y = 0f;
			toDir = -damagerDirection;
		}

		// If either clip is missing, the reaction is skipped and the zombie goes back to
		// wandering.
		if (aiController.fallBackAnim == null || aiController.fallForwardAnim == null)
		{
			if (Controller != null)
			{
				Controller.SetState(ZombieState.Wondering);
			}
			return;
		}

		_startTime = Time.time;

		if (movementMoter != null) 
		{
			movementMoter.stopMove = true;
		}

		rigidbody.isKinematic = true;
		collider.isTrigger = true;

		// On a re-hit in the pause phase, the pause timer and the fall-back clip restart and
		// sameHitCount grows. That count lengthens the pause of the next full fall.
		if (step == HitFallState.back || step == HitFallState.pause)
		{
			if (step == HitFallState.pause)
			{
				timeStamp = Time.time;
                sameHitCount++;
                animation.Stop();
                animation.CrossFade(aiController.fallBackAnim.name, aiController.fallBackAnim.length * 0.2f, PlayMode.StopAll);
			}
			return;
		}
		
		if (bodyRadius == 0f)
		{
			CapsuleCollider capsule = GetComponent<CapsuleCollider>();
			if (capsule != null)
			{
				bodyRadius = capsule.radius * transform.localScale.x;
			}
		}

		float maxDistance = 0.08f;
		float minDistance = 0.04f;

		// The push distance is random, between 0.04 and 0.08 units.
		float backwardDistance = VelteLix.MathUtil.random(minDistance, maxDistance);

		float rate = backwardDistance * 1.9f;

		rate = Mathf.Clamp(rate, 0.05f, 0.5f);

		Vector3 targetPosition = CommonFunction.GetDirectionDistancePosition(gameObject, -toDir, backwardDistance, 0f);
		// The push distance is re-measured to the returned position on the flat XZ plane.
		// ForceBack receives that gap rather than the requested distance.
		backwardDistance = VelteLix.MathUtil.distanceXZ(transform.position, targetPosition);

		animation.CrossFade(aiController.fallBackAnim.name, aiController.fallBackAnim.length * 0.2f, PlayMode.StopAll);
		aiController.motionController.WalkSpeed = 0f;
		aiController.PlayZombieSound(aiController.dieSound);
		CommonFunction.ForceBack(gameObject, -toDir, moveSpeed, backwardDistance, 0f);
		
		// The pause is a random 0.3 to 0.6 s plus 0.1 s per counted re-hit, clamped to 0.5 to 3 s.
		// For example, 0.4 + 3 * 0.1 = 0.7. With no re-hits it falls between 0.5 and 0.6.
		pauseDelay = Mathf.Clamp(VelteLix.MathUtil.random(0.3f, 0.6f) + sameHitCount * 0.1f, 0.5f, 3f);
		

		timeStamp = Time.time;
        // The re-hit count is cleared only after it has fed this pause length.
        sameHitCount = 0;

        step = HitFallState.back;
	}

	public override void StopState()
	{
		base.StopState();

		rigidbody.isKinematic = false;
		collider.isTrigger = false;

		if (aiController.fallBackAnim != null)
		{
			animation[aiController.fallBackAnim.name].speed = 1f;
		}
			
		if (movementMoter != null) 
		{
			movementMoter.stopMove = false;
		}

		step = HitFallState.none;
	}
	
	private void Update () 
	{
		OnStateDecision();
	}

	protected override void OnStateDecision()
	{
		if (aiController.fallBackAnim == null)
		{
			return;
		}
		// The prepare phase goes straight to pause with a slower cross-fade over half the clip's
		// length and a fresh pause length.
		if (step == HitFallState.prepare)
		{
			animation.CrossFade(aiController.fallBackAnim.name, aiController.fallBackAnim.length * 0.5f, PlayMode.StopAll);
			step = HitFallState.pause;
			pauseDelay = Mathf.Clamp(VelteLix.MathUtil.random(0.3f, 0.6f) + sameHitCount * 0.1f, 0.5f, 3f);
			animation[aiController.fallBackAnim.name].speed = 1f;
			timeStamp = Time.time;
		}

		if (step == HitFallState.back) 
		{
			// The back phase lasts one full clip length. If the clip stops early, it is faded in
			// again so the fall does not freeze.
			if (Time.time - timeStamp > aiController.fallBackAnim.length)
			{
				timeStamp = Time.time;
				step = HitFallState.pause;
			}
            else if (!animation.IsPlaying(aiController.fallBackAnim.name))
            {
				animation.CrossFade(aiController.fallBackAnim.name, aiController.fallBackAnim.length * 0.3f, PlayMode.StopAll);
            }
		}
		else if (Time.time - timeStamp > pauseDelay && step == HitFallState.pause) 
		{
			timeStamp = Time.time;
			step = HitFallState.forward;
			animation.CrossFade(aiController.fallForwardAnim.name, aiController.fallForwardAnim.length * 0.3f, PlayMode.StopAll);
		}
		else if (Time.time - timeStamp > aiController.fallForwardAnim.length && step == HitFallState.forward)
		{
			timeStamp = Time.time;
			step = HitFallState.none;
			if (Controller != null)
			{
				Controller.SetState(ZombieState.Idle);
			}

			// StopState runs right after the Idle request, restoring physics and the movement
			// motor and resetting the phase.
			StopState();
		}
	}
}
