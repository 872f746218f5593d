/*
 * Spawning state for a zombie. On enable it snaps the zombie to the road at birthPosition, plays
 * the birth clip stretched to a fixed time, shows a ground hole and turns toward the main player.
 * Update counts that time down and hands control to Wondering or Idle, and OnDisable restores
 * physics and removes the hole.
 */
using UnityEngine;
using VelteLix;

public class ZombieAIBirthState : ZombieAIState {
	public GameObject groundHolePrefab;
	private GameObject groundHole;
	private float timeCounter;
	private float crossFadeLength = 2.3f;
	private Vector3 _birthPosition;
	private float _birthTime;
	
	private InvisableZombie _invisableZombie;
	void Awake()
	{
		_invisableZombie = GetComponent<InvisableZombie>();
		Init(ZombieState.Birthing);	
	}
	
	//message sender sets this.
	public Vector3 birthPosition
	{
		get{return _birthPosition;}
		set{_birthPosition = value;}
	}
	
	public float birthTime
	{
		get{return _birthTime;}
	}
	
	void OnEnable()
	{	
		if(_invisableZombie!=null)
		{
			_invisableZombie.OnStartBirthState();
		}
		rigidbody.isKinematic = true;
		timeCounter = crossFadeLength;
		_birthTime = Time.time;
		if(aiController.birthAnim)
		{
			// Speed is clip length over crossFadeLength so the clip spans 2.3 seconds: a 4.6
			// second clip plays at speed 2.
			float frameRate = (aiController.birthAnim.length/timeCounter);
			animation[aiController.birthAnim.name].enabled = true;
			animation[aiController.birthAnim.name].weight = 1.0f;
			animation[aiController.birthAnim.name].speed = frameRate;
		}
		
		Vector3 p = CommonFunction.getRoadPosition(birthPosition);
		transform.position = p;
		//send alive message.
		GetComponent<EnemyStatus>().OnAlive();
		animation.Play(aiController.idleAnim.name);
		if(groundHolePrefab)
		{
			p.y += 0.05f;
			groundHole = GamePool.spawn(groundHolePrefab,p, Quaternion.Euler(270,0,0), true);
		}
		
		GameObject mainPlayer = CommonFunction.getMainPlayer(false);
		if(mainPlayer != null)
		{
			Vector3 targetPosition = mainPlayer.transform.position;
	        // Levelling the target height keeps the turn to yaw only.
	        targetPosition.y = transform.position.y;
	        transform.LookAt(targetPosition);
		}
		
	}
	
	void OnDisable()
	{
		rigidbody.isKinematic = false;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		if(aiController.birthAnim){
			animation.Blend(aiController.birthAnim.name, 0, aiController.birthAnim.length/2); // half blend.
		}
		if(groundHole){
			GamePool.despawn(groundHole);
			groundHole = null;
		}
		if(_invisableZombie!=null)
		{
			_invisableZombie.OnEndBirthState();
		}
	}
		
	void Update ()
	{	
		OnStateDecision();
	}

	protected override void OnStateDecision()
	{
		timeCounter -= Time.deltaTime;
		//To responsive to intention when it is low.
		if(timeCounter < 0.2f && this.Controller!=null)
		{
            GameObject[] mainPlayers = FindTag.instance.finds("Player", false);
            if(mainPlayers!=null && mainPlayers.Length>0)
            {
                Controller.SetState(ZombieState.Wondering);
            }
            else
            {
                Controller.SetState(ZombieState.Idle);
            }
		}
	}
	
	/// <summary>
	/// Being private, this is reached from outside by name, as Unity's SendMessage does.
	/// </summary>
	void SetBirthPos(Vector3 position)
	{
		birthPosition = position;
	}



}
