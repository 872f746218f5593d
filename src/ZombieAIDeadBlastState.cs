/*
 * Exploding death for a zombie. On enable it hides and freezes the body, spawns an explosion
 * effect on the road and shakes the camera, and each frame it waits for the effect to end before
 * moving to UnderGround. The static ExplosionCount, shared by all instances, caps explosions in
 * progress.
 */
using UnityEngine;
using VelteLix;
public class ZombieAIDeadBlastState : ZombieAIState {
	
	public GameObject explosionPrefab;
	public static int ExplosionCount = 0;
	public static float LastShakeTime = 0;
	private GameObject explosion;
	private float timeStamp;
	private bool PlusExplosionCount = false;
	
	//卡机时异常累加，爆炸数避免被长期锁定。
	private SkinnedMeshRenderer[] _renders;
	private ObjectTemp _expObjectTemp;
	void Awake()
	{
		Init(ZombieState.DieBlasting);
		_renders = GetComponentsInChildren<SkinnedMeshRenderer>();
	}
	
	// Use this for initialization
	void OnEnable () 
	{

		ObjectTemp tempComp = null;
		SkinnedMeshRenderer skin = null;
		int skinCount = 0;
		// With six or more explosions in progress this zombie takes the ordinary Dying state and
		// skips all setup below.
		if(ExplosionCount > 5)
		{
			if(Controller!=null)
			{
				this.Controller.SetState(ZombieState.Dying);
			}
			return;
		}
		
		if(buffManager!=null)
		{
			buffManager.RemoveAll();
		}
		timeStamp = Time.time;
		this.rigidbody.isKinematic = true;
		collider.enabled = false;
		aiController.motionController.enabled = false;
		aiController.motionController.WalkSpeed = 0.0f;
		animation.Stop();
		
		Vector3 position = gameObject.transform.position;
		position = CommonFunction.getRoadPosition(position);//获得公路坐标
		// A zero road position is taken as a failed lookup, so the zombie's own position is used
		// instead; either way the effect sits half a unit up.
		if(!MathUtil.comparePosition(position, Vector3.zero))//如果坐标(0,0,0)，则由于公路坐标不是(0,0,0)
		{
			position.y += .5f;
		}
		else//还原血池坐标
		{
			position = gameObject.transform.position;
			position.y += .5f;
			Debug.Log("Error :  ======  blood :"+position+" zombie:"+gameObject.name);
		}
		
		explosion = GamePool.spawn(explosionPrefab, position, Quaternion.Euler(-90,Random.Range(0,360),0), true);
		_expObjectTemp = explosion.GetComponent<ObjectTemp>();
		skinCount = _renders.Length;
		for(int i=0;i<skinCount;i++)
		{
			skin = _renders[i];
			if(skin==null)continue;
			skin.enabled = false;
		}
		
		// PlusExplosionCount marks that this zombie holds one unit of the shared count, so it is
		// added once here and given back once in OnStateDecision.
		if(!PlusExplosionCount)
		{
			ExplosionCount++;
			PlusExplosionCount = true;
		}
		else
		{
			ExplosionCount--;
		}

	
		if(Controller != null)
		{
			Controller.OnDeadDrop();
		}
		transform.position+=new Vector3(0,-2,0);
		RoleTalkManager.instance.play(RoleTalkKind.ZombieDead);
        
		GameUtil.deadShakeCamera();  // camera shake
	
	}
	
	void OnDisable()
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		OnStateDecision();
	}
    
    public void InitDeadBlastExplosionPool()
    {
        // Pre-spawns one inactive explosion into the pool, and does nothing when one is already
        // held or no prefab is set.
        if(explosion!=null || explosionPrefab == null)
        {
            return;
        }
        explosion = VelteLix.GamePool.spawn(explosionPrefab,true);
        explosion.SetActive(false);
    }
	
	protected override void OnStateDecision()
	{

		try
		{
		    if(explosion==null)return;
			
			
			// Leaves once the effect stops or 1.1 seconds have passed, whichever comes first.
			if(!explosion.animation.isPlaying || Time.time-timeStamp>1.1f)
			{
				if(PlusExplosionCount)
				{
					ExplosionCount--;
					PlusExplosionCount = false;
				}
				if(Controller != null)
				{
				    Controller.SetState(ZombieState.UnderGround);
				}
			}
		}
        catch(System.Exception e)
		{
			Debug.Log(e);
			explosion = null;
			if(PlusExplosionCount)
			{
				ExplosionCount--;
				PlusExplosionCount = false;
			}
			if(Controller != null)
			{
				Controller.SetState(ZombieState.UnderGround);
			}
		}
	}

}
