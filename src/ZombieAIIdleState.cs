/*
 * Idle state. On enable it cross-fades to the idle clip over a fifth of its length, stops walking
 * and resets the timer. Once the accumulated time exceeds idleTime, it asks the controller for
 * Wondering.
 */
using UnityEngine;

public class ZombieAIIdleState : ZombieAIState 
{
	public float idleTime = 1f;
	private float timeCount = 0f;

	void Awake ()
	{
		Init(ZombieState.Idle);
	}
	
	void OnEnable()
	{
		animation.CrossFade(aiController.idleAnim.name, aiController.idleAnim.length * 0.2f, PlayMode.StopSameLayer);
		aiController.motionController.WalkSpeed = 0f;
		timeCount = 0f;
	}

	void OnDisable()
	{
		animation.Blend(aiController.idleAnim.name, 0f);
	}

	protected override void OnStateDecision()
	{
		if (timeCount > idleTime)
		{
			if (Controller != null)
			{
				Controller.SetState(ZombieState.Wondering);
			}
		}
	}
	
	private void Update ()
	{
		OnStateDecision();
		timeCount += Time.deltaTime;
	}
}
