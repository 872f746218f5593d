/*
 * Ordinary death for a zombie. On enable it stops movement and buffs, fades in the death clip and
 * plays the die sound; Update then disables the collider and sinks the body until it is below y =
 * -2, when it moves to UnderGround.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// Zombie ai dead state.
/// </summary>
public class ZombieAIDeadState : ZombieAIState {
	
	public float burySpeed;
	public float force = 40;
	private float timeStamp;
	private HitFlash _hitFlash;
	private float _startDeadTime;
	void Awake()
	{
		_hitFlash = GetComponent<HitFlash>();
		Init(ZombieState.Dying);
	}
	void OnEnable()
	{
		//死亡动画，导致MeshRenderer重新激活
		if(_hitFlash!=null)
		{
			_hitFlash.delayTime = 2.0f;
			_hitFlash.enabled = true;
		}

		if(buffManager!=null)
		{
			buffManager.RemoveAll();
		}
		_startDeadTime = Time.time;
		aiController.motionController.enabled = false;
		aiController.motionController.WalkSpeed = 0.0f;
		aiController.PlayZombieSound(aiController.dieSound);
		animation.Stop();
		animation[aiController.deadAnim.name].weight = 0;
		
		// Weight was zeroed just above so the clip fades in over 0.1 seconds rather than jumping
		// in.
		animation.Blend(aiController.deadAnim.name, 1.0f, 0.1f);
		
		timeStamp = Time.time;
		rigidbody.isKinematic = true;
		
		Controller.OnDeadDrop();
		
		//播对话
		RoleTalkManager.instance.play(RoleTalkKind.ZombieDead);
		
	}

	void OnDisable()
	{
		if(_hitFlash!=null)
		{
			_hitFlash.enabled = false;
		}
		collider.enabled = false;
		animation.Blend(aiController.deadAnim.name, 0.0f);
	}
	
	protected override void OnStateDecision()
	{
		if(transform.position.y < -2.0f)
		{
			if(_hitFlash!=null)
			{
				_hitFlash.enabled = false;
			}
			if(Controller!=null)
			{
				Controller.SetState(ZombieState.UnderGround);
			}
		}
	}
	

	// Update is called once per frame
	void Update () 
	{
		OnStateDecision();
		if(Time.time - _startDeadTime>1.0f && collider.enabled)
		{
			collider.enabled = false;
		}
		// Sinking starts once both two seconds and the clip length have passed since enable: a 1.5
		// second clip starts sinking at 2 seconds, a 3 second clip at 3.
		if(Time.time - _startDeadTime > 2.0f)
		{
			if(collider.enabled)
			{
				collider.enabled = false;
			}
			if(Time.time - timeStamp > aiController.deadAnim.length)
			{
				transform.position += -Vector3.up * Time.deltaTime * burySpeed;
			}
		}
	}

}
