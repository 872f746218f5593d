/*
 * Hit-back reaction. StartState pushes the zombie away from the damage source and plays the
 * wound-back clip. Update then moves through the back phase, a fixed 0.2 s pause and
 * wound-forward, and finally asks for Idle. Repeat hits re-enter StartState through
 * SameStateStart. In the back phase a repeat hit only doubles the clip speed. In the pause phase
 * it also pushes again and restarts the pause. The boom flag enlarges the push by half, and
 * _isLive records whether health had reached zero.
 */
using UnityEngine;

public class ZombieAIOnHitState : ZombieAIState 
{
	private LocalEnemyController _enemyControler;
	
	private float _timeStamp = 0f;
	private float _startTime;

	private bool _boom = false;
	
	private float _backDistance = 0.06f;
	private HitBackState _step = HitBackState.none;
	private float _pauseDelay = 0.2f;

	private float _moveSpeed = 8f;
	private bool _isLive = true;
	
	void Awake ()
	{
		// If Controller is still null here, StartState repeats the cast later.
		_enemyControler = (LocalEnemyController)Controller;
		Init(ZombieState.HitBack);
	}

	void OnEnable()
	{
	}

	public float startTime 
	{
		get { return _startTime; }
	}

	public bool boom
	{
		set {_boom = value;}
		get { return _boom; }
	}

	public override void SameStateStart()
	{
		StartState(true);
	}

	public override void StartState(bool sameStateStart = false)
	{
		base.StartState(sameStateStart);
		if (_enemyControler == null)
		{
			_enemyControler = (LocalEnemyController)Controller;
		}

		// The base push is 0.06, multiplied by 1.5 with boom and halved on a re-hit. For example,
		// a boom re-hit gives 0.06 * 1.5 * 0.5 = 0.045.
		float backDis = _backDistance;
		if (_boom)
		{
			backDis *= 1.5f;
		}

		_isLive = true;
		if (_enemyControler.currentHealth <= 0)
		{
			_isLive = false;
		}
		
		if (aiController.woundBackAnim == null || aiController.woundForwardAnim == null)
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

		Vector3 toDir = transform.forward;
		if (damagerDirection != Vector3.zero) 
		{
			damagerDirection.y = 0f;
			toDir = -damagerDirection;
		}

		if (_step == HitBackState.back || _step == HitBackState.pause)
		{
			backDis *= 0.5f;
			if (_step == HitBackState.pause)
			{
				_timeStamp = Time.time;
				_step = HitBackState.pause;
				CommonFunction.ForceBack(gameObject, -toDir, _moveSpeed, backDis, 0f);
				animation.Stop(aiController.woundBackAnim.name);
				animation.CrossFade(aiController.woundBackAnim.name, aiController.woundBackAnim.length * 0.1f);
				// A re-hit plays the clip at double speed, and a fresh hit sets the speed back to
				// 1.
				animation[aiController.woundBackAnim.name].speed = 2f;
			}
			else 
			{
				animation.CrossFade(aiController.woundBackAnim.name, aiController.woundBackAnim.length * 0.1f);
				animation[aiController.woundBackAnim.name].speed = 2f;
			}
		}
		else 
		{
			animation[aiController.woundBackAnim.name].speed = 1f;
			animation.Stop(aiController.woundBackAnim.name);
			animation.CrossFade(aiController.woundBackAnim.name, aiController.woundBackAnim.length * 0.1f);
			aiController.motionController.WalkSpeed = 0f;
			aiController.PlayZombieSound(aiController.dieSound);
			// A first hit pushes at speed 10 and keeps the motor's flyHeight. A re-hit during the
			// pause pushes at _moveSpeed 8 with height 0.
			CommonFunction.ForceBack(gameObject, -toDir, 10f, backDis, movementMoter.flyHeight);
			_timeStamp = Time.time;
			_step = HitBackState.back;
		}
	}

	public override void StopState()
	{
		base.StopState();

		if (movementMoter != null) 
		{
			movementMoter.stopMove = false;
		}

		_step = HitBackState.none;
	}

	private void Update ()
	{
		OnStateDecision();
	}

	protected override void OnStateDecision() 
	{
		if (_step == HitBackState.back)
		{
			// The back phase lasts one clip length of real time even when the clip runs at double
			// speed. If the clip stops early, it is faded in again.
			if (Time.time - _timeStamp > aiController.woundBackAnim.length)
			{
				_timeStamp = Time.time;
				_step = HitBackState.pause;
			}
            else if (!animation.IsPlaying(aiController.woundBackAnim.name))
            {
				animation.CrossFade(aiController.woundBackAnim.name, aiController.woundBackAnim.length * 0.3f);
            }
		}
		else if (Time.time - _timeStamp > _pauseDelay && _step == HitBackState.pause)
		{
			_timeStamp = Time.time;
			_step = HitBackState.forward;
			animation.CrossFade(aiController.woundForwardAnim.name, aiController.woundForwardAnim.length * 0.3f);
		}
		else if (Time.time - _timeStamp > aiController.woundForwardAnim.length && _step == HitBackState.forward)
		{
			_timeStamp = Time.time;
			_step = HitBackState.none;
			if (Controller != null)
			{
				Controller.SetState(ZombieState.Idle);
			}
		}
	}
}
