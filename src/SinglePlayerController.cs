/*
 * Chooses a shooting target for its character and passes input, damage, skills and rewards on to
 * Controller. OnEnable caches Weapon and PlayerAnimation and starts a repeating timer that runs
 * MoveFaceControlMethod. That method scans zombies and damagable items in range, scores them by
 * distance and angle, confirms line of sight with a bullet raycast and sends the chosen direction
 * through Controller.SyncShootDir. The fire property switches the weapon and aim IK; clearing it
 * on the main player starts a second timer whose tick resets the shoot direction unless fire was
 * set again. playTryOutGun runs a four-second firing demo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SinglePlayerController : PlayerController {
	/// <summary>
	/// Gates MoveFaceControlMethod, which returns early while this is false; playTryOutGun sets it
	/// and stopTryGunFire clears it.
	/// </summary>
	public bool enableAutoMoveFaceDir = false;

	private bool _fire = false;
	/// <summary>
	/// True when the last scan locked a target; when false, the main player falls back to its
	/// facing direction at the end of the scan.
	/// </summary>
	private bool _isShoot = false;

	private Weapon _weapon;
	private PlayerAnimation _playerAnimation;		//处理不同状态时的动画行为

	/// <summary>
	/// Read by tryGunTick, which ends the demo once 4 seconds have passed since this time.
	/// </summary>
	private float _tryGunStartTime = 0;
	/// <summary>
	/// Scan timer, created once and reused; its listener is added on every OnEnable and removed on
	/// OnDisable.
	/// </summary>
	private VelteLix.Timer _timer;
	/// <summary>
	/// One-shot release delay: its listener is added only at creation, and fireReleaseTick stops it
	/// on the first tick.
	/// </summary>
	private VelteLix.Timer _fireReleaseTimer;

	private bool _autoFire = true;

	private IKTarget _ikTarget;

	void Awake()
	{
		_ikTarget = GetComponent<IKTarget>();
		if(_ikTarget != null)
		{
			// Aim IK stays off until the fire setter turns it on.
			_ikTarget.aimIKEnabled = false;
		}
	}

	protected virtual void OnEnable () {
		_weapon = GetComponent<Weapon>();
		_playerAnimation = GetComponent<PlayerAnimation>();

		_autoFire = PlayerStoreData.Instance.AutoFire;
		if(_weapon != null && _weapon.qiangKou != null)
		{
			movementMoter.qiangKouAnchor = _weapon.qiangKou.GetComponent<QiangKouAnchor>();
		}

		if(_timer == null)
		{
			_timer = new VelteLix.Timer(330, 0);
		}
		
		_timer.addEventListener(VelteLix.Events.TIMER, new VelteLix.Dispatcher.Method(MoveFaceControlMethod));
		_timer.start();
		
		if(_fireReleaseTimer == null)
		{
			_fireReleaseTimer = new VelteLix.Timer(360, 0);
			_fireReleaseTimer.addEventListener (VelteLix.Events.TIMER, new VelteLix.Dispatcher.Method (fireReleaseTick));
		}
	}
	
	protected virtual void OnDisable()
	{		
		if(_timer != null)
		{
			_timer.removeEventListener(VelteLix.Events.TIMER, new VelteLix.Dispatcher.Method(MoveFaceControlMethod));
			_timer.stop();
		}

		// Clears the flag playTryOutGun may have left on if the object is disabled mid-demo.
		VelteLix.GameData.alwaysInScreen = false;
	}

	public void playTryOutGun(int gunID)
	{
		Debug.Log("PlayTryOutGun");
		if(_weapon != null)
		{
			_weapon.refreshBulletTarget();
			if(_weapon.ikTarget != null)
			{
				_weapon.ikTarget.close = true;
			}
		}

		LocalPlayerImp localPlayer = GetComponent<LocalPlayerImp>();
		if(localPlayer == null)
		{
			localPlayer = gameObject.AddComponent<LocalPlayerImp>();
		}

		localPlayer.InitPlayer(PlayerStoreData.Instance.GetGamingCharData(gunID), true, true);
		SetUse(localPlayer);

		// Set before fire below, because the setter on the main player runs an immediate scan that
		// would return early while this is still false.
		enableAutoMoveFaceDir = true;

		fire = true;
		
		// The manual-mode 20-degree filter and the manual fallback direction both read this
		// vector, here pointing along +x.
		faceDirPriority = new Vector2(1, 0);
		_tryGunStartTime = Time.time;
		
		VelteLix.GameData.alwaysInScreen = true;
		
		// Started by name so stopFireImmediately can cancel it with StopCoroutine("tryGunTick").
		StartCoroutine("tryGunTick");
	}
	
	IEnumerator tryGunTick () {
		// Polls every 0.05 seconds instead of waiting once, so the end time follows
		// _tryGunStartTime if a new demo resets it.
		while(Time.time - _tryGunStartTime < 4) {
			yield return new WaitForSeconds(0.05f);
		}		

		stopTryGunFire();
	}
	
	public void stopTryGunFire(){
		VelteLix.GameData.alwaysInScreen = false;
		faceDirPriority = Vector2.zero;
		enableAutoMoveFaceDir = false;
		
		fire = false;
	}

	public void stopFireImmediately(){
		// On the main player this starts the release timer; it is then stopped and the tick is
		// called directly, so the release happens now, not after the delay.
		fire = false;
		if(_fireReleaseTimer != null)
		{
			_fireReleaseTimer.stop();
		}
		fireReleaseTick(null);

		//体验武器的时候，结束时中断等待协同
		StopCoroutine("tryGunTick");
		
		stopTryGunFire();
		
		// Drops any shooting pose by returning to the idle clip from PlayerAnimation.
		if(animation != null){
			animation.Stop();
			animation.Play(_playerAnimation.idle.name);
		}
	}
	
	public bool fire {
		get {return _fire;}	
		set {
			_fire = value;

			if(_weapon != null)
			{
				// Reads the getter, which already returns the value just stored.
				_weapon.enabled = fire;
			}

			//避免没有Weapron组件时，出现正在射击得状态
			GameObject qiangKou = null;
			if(_weapon != null)
			{
				qiangKou = _weapon.qiangKou;
			}
			if(qiangKou != null && _ikTarget != null)
			{
				_ikTarget.qiangKou = qiangKou;
			}


			if(isMain)
			{
				if(!_fire)
				{
					// Reset before start restarts the full delay even if an earlier release was
					// still pending.
					_fireReleaseTimer.reset();
					_fireReleaseTimer.start();
				}
				else
				{
					if(_ikTarget != null)
					{
						_ikTarget.aimIKEnabled = true;
					}

					// Aims at once instead of waiting up to one scan-timer period.
					MoveFaceControlMethod(null);
				}
			}	
			else
			{
				if(_ikTarget != null)
				{
					// Non-main players switch aim IK together with fire, with no release delay.
					_ikTarget.aimIKEnabled = value;
				}
			}	
		}
	}

	void fireReleaseTick (VelteLix.Events evt) {
		_fireReleaseTimer.stop();
		// If fire was set again during the delay, the aim is kept.
		if(fire) return;

		Controller.SyncShootDir(Vector2.zero, null);

		GameObject qiangKou = null;
		if(_weapon != null)
		{
			qiangKou = _weapon.qiangKou;
		}
		if(qiangKou != null && _ikTarget != null)
		{
			_ikTarget.qiangKou = qiangKou;
		}

		if(_ikTarget != null)
		{
			_ikTarget.aimIKEnabled = false;
		}
	}

	private void MoveFaceControlMethod(VelteLix.Events evt)
	{
		GameObject[] zombies = null;
		GameObject[] damagableItems = null;
		List<GameObject> zombieList = null;

		GameObject item = null;
		GameObject targetGameObject = null;
		GameObject lastTargetItem = null;
		Vector3 shootDir;
		Vector3 shootDir2;

		Vector2 moveDir = Vector2.zero;
		
		zombieList=new List<GameObject>();

		ZombieAIStateController ai;
		DamagableItem skillItem;

		float priValue = float.MaxValue;
		float disValue = float.MaxValue;
		float dis;
		float ajustToDis = 2f;
		float modifier;
		float playerAngle;

		RaycastHit hitInfo;
		int layer;
		int zombieLayerInt = LayerMask.NameToLayer("zombie");
		int damageItemLayerInt = LayerMask.NameToLayer("damagableItem");
		int damagableWall = LayerMask.NameToLayer("damagableWall");

		int len;

		//优先处理僵尸
		_autoFire = PlayerStoreData.Instance.AutoFire;
		// The mode and its weight are refreshed before the early returns, so they match the stored
		// setting on every tick.
		if(!isMain)
		{	//对手默认不开启手动模式
			_autoFire = true;
		}

		if(_autoFire){
			// Weight of the angle term. In auto mode a zombie 4 away at 90 degrees scores 4*1 +
			// 90/180*3 = 5.5; in manual mode a zombie at 10 degrees scores 1*(10/180)*30 ≈ 1.67.
			modifier = 3f;	//自动锁定角度权重
		}else{
			modifier = 30f;	//手动模块手动控制权重和比较大
		}
		
		if(!enableAutoMoveFaceDir) return;

		//死亡的时候不能射击
		if(CharState != null && CharState.gamingCharData != null && CharState.gamingCharData.hp <= 0) return;

		// A non-main player whose animation cannot shoot while moving clears its shoot direction
		// instead of aiming.
		if(!isMain && !_playerAnimation.isHaveShootMove && Controller.isMoving())
		{
			if(Controller.isShooting())
			{
				Controller.SyncShootDir(Vector2.zero, null);
			}
			return;
		}
		if(isMain && !fire) return;

		//多人的情况下改变Weapon时，不会自动伤到qiangKouAnchor
		if(_weapon != null && _weapon.qiangKou != null && 
		   movementMoter.qiangKouAnchor == null)
		{
			movementMoter.qiangKouAnchor = _weapon.qiangKou.GetComponent<QiangKouAnchor>();
		}
		
		zombies = FindTag.instance.finds("Zombie", false);
		damagableItems = FindTag.instance.finds("DamagableItem", false);
		
		zombieList.Clear();

		zombieList.AddRange(zombies);
		zombieList.AddRange(damagableItems);

		len = zombieList.Count;

		if(len == 0) {
			if(Controller != null)
			{
				_isShoot = false;
				if(!isMain)
				{
					Controller.SyncShootDir(Vector2.zero, null);
				}
			}
		}
		else
		{
			// 10 is both the range cap and the starting best score, so a target wins only with a
			// score below 10; in auto mode a plain damagable item (weight 1.6) straight ahead must
			// be nearer than 6.25.
			float mDistance = 10f;
			disValue = mDistance;
			priValue = mDistance;
			float newDisValue = mDistance;
			targetGameObject = null;
			Behaviour lastBuild = null;
			lastTargetItem = null;
			for(int i = 0; i < len; i++)
			{
				item = zombieList[i];
				if(item == null || !item.activeSelf) {
					continue;
				}
				
				dis = VelteLix.MathUtil.getSimpleDistance(item.transform.position, transform.position);
				if(dis > mDistance) continue;

				//僵尸
				if(item.layer == zombieLayerInt)
				{
					ai = item.GetComponent<ZombieAIStateController>();
					if(ai != null)
					{
						//已经死亡的或是死亡后，留在场景中销毁动画的僵尸
						if(ai.CurrentState == ZombieState.UnderGround || ai.CurrentState == ZombieState.DieBlasting || ai.CurrentState == ZombieState.Dying)
						{
							continue;
						}
						else if(ai.CurrentState == ZombieState.Birth)
						{
							//还没爬出来的情况下忽略
							ZombieAIBirthState ps = item.GetComponent<ZombieAIBirthState>();
							// A zombie is ignored for its first 0.2 seconds after birth.
							if(ps != null && Time.time - ps.birthTime < 0.2f) 
							{
								continue;
							}
						}
						else  if(ai.CurrentState == ZombieState.HitFall)
						{
							ZombieAIOnHitFallState ps = item.GetComponent<ZombieAIOnHitFallState>();
							if(ps != null && Time.time - ps.startTime < 1f) 
							{	//被击中后底仰后得判断，忽略夹在身后的僵尸
								continue;
							}
						}
					}
				}

				if(item.renderer != null && !item.renderer.enabled)
				{	//忽略掉不能渲染的对象
					continue;
				}

				//跳过被摧毁的可破坏物体
				lastBuild = null;
				skillItem = null;
				// Damagable items without a DamagableItem, or with no Life left, are skipped;
				// DamagableBurrow marks the burrow case.
				if(item.layer == damageItemLayerInt || item.layer == damagableWall)
				{
					skillItem = item.GetComponent<DamagableItem>();
					if(skillItem == null || skillItem.Life <= 0) continue;
					lastBuild = item.GetComponent<DamagableBurrow>();
				}

				if(skillItem != null)
				{
					// Lower weight means higher priority: burrows 0.6, other items 1.6, zombies 1.
					// Every branch sets ajustToDis, so no value carries over from the previous
					// item.
					if(lastBuild != null)
					{
						//地下建筑按中间处理
						ajustToDis = 0.6f;
					}
					else
					{
						ajustToDis = 1.6f;
					}
				}
				else
				{	//添加僵尸的权重
					ajustToDis = 1;
				}
				
				shootDir = item.transform.position - transform.position;
				moveDir.x = shootDir.x;
				moveDir.y = shootDir.z;
				
				playerAngle = Vector2.Angle(moveDir, faceDirPriority);
				// Manual mode only considers targets within 20 degrees of faceDirPriority.
				if(!_autoFire && playerAngle > 20) continue;

				//根据距离和角度优先级，选出将要锁定得目标
				if(_autoFire)
				{
					newDisValue = dis * ajustToDis + playerAngle / 180 * modifier;
				}
				else
				{
					newDisValue = ajustToDis * (playerAngle / 180) * modifier;
				}

				// The raycast runs only when the score beats the current best; the hit must be on
				// one of the three target layers, but need not be this item.
				if(newDisValue < priValue)
				{	//确保射线直接到达
					//射线判断，锁定能检测到的优先级最高的对象
						//射线偏上，避开地表附近遮挡物
						shootDir2 = transform.position;
						// Casting from 0.2 above the player avoids low obstacles near the ground.
						shootDir2.y += 0.2f;

						hitInfo = CommonFunction.GetBulletHit(shootDir2, shootDir, false, true);
						if(hitInfo.collider != null) {
							layer = hitInfo.transform.gameObject.layer;
							if(layer == zombieLayerInt || layer == damageItemLayerInt || layer == damagableWall)
							{
								targetGameObject = item;
								priValue = newDisValue;
							}
						}
				}

				// Tracks the nearest damagable item regardless of score as a fallback; zombies
				// never fill this slot.
				if(dis < disValue)
				{
					if(skillItem != null)
					{
						lastTargetItem = item;
						disValue = dis;
					}
				}
			}
			
			//未能锁定优先级最高对象时，锁定距离最近得对象
			//注意建筑的情况下根据AI逻辑不会锁定僵尸
			if(targetGameObject==null && lastTargetItem != null)
			{	//射线检测不到但是计算出了锁定对象而不强制锁定的情况下，需要处理

				{
					//射线偏上，避开地表附近遮挡物
					shootDir2 = transform.position;
					shootDir2.y += 0.2f;
					
					hitInfo = CommonFunction.GetBulletHit(shootDir2, lastTargetItem.transform.position - transform.position, false, true);
					if(hitInfo.collider != null) {
						layer = hitInfo.transform.gameObject.layer;
						if(layer == zombieLayerInt || layer == damageItemLayerInt || layer == damagableWall)
						{
							targetGameObject=lastTargetItem;
						}
					}
				}
			}
			
			if(targetGameObject != null)
			{
				// The normalized direction is flattened to the xz plane, x to x and z to y.
				shootDir = targetGameObject.transform.position - transform.position;
				shootDir.Normalize();
				moveDir.x = shootDir.x;
				moveDir.y = shootDir.z;

				if(Controller != null)
				{
					_isShoot = true;
					Controller.SyncShootDir(moveDir, targetGameObject.transform);
				}
			}
			else if(Controller != null)
			{
				_isShoot = false;
				if(!isMain)
				{
					// Only non-main players clear their direction here; the main player gets its
					// fallback below.
					Controller.SyncShootDir(Vector2.zero, null);
				}
			}
		}

		if(!_isShoot && isMain)
		{
			// Auto mode aims along the character's forward; manual mode aims along
			// faceDirPriority.
			if(_autoFire)
			{
				shootDir = transform.forward;
				shootDir.Normalize();
				moveDir.x = shootDir.x;
				moveDir.y = shootDir.z;
			}
			else
			{
				moveDir.x = faceDirPriority.x;
				moveDir.y = faceDirPriority.y;
			}
			Controller.SyncShootDir(moveDir, null);
		}
	}

	public bool isShoot{
		get{ return _isShoot;}
	}

	public override void SetMoveDir(Vector2 dir){
		// While dead, only a near-zero direction (within 0.01) is passed on, so input can be
		// released but not given.
		if(!VelteLix.MathUtil.comparePosition(dir, Vector3.zero, 0.01f) && CommonFunction.isPlayerDead(gameObject))
		{	//玩家死亡时只响应为操作的结果
			return;
		}

		Controller.SyncMoveDir(dir);
	}

	//火力优先级最高，运动方向其次，当没有方向信息时按照自动瞄准控制
	public override void SetFaceDirPriority(Vector2 dir){
		faceDirPriority = dir;
		// In manual mode the new priority direction becomes the shoot direction at once; in auto
		// mode it only affects scoring.
		if(!PlayerStoreData.Instance.AutoFire)
		{
			Controller.SyncShootDir(dir, null);
		}
	}

	//玩家指定火力方向
	public override void SetFaceDir(Vector2 dir){
		if(!VelteLix.MathUtil.comparePosition(dir, Vector3.zero, 0.01f) && CommonFunction.isPlayerDead(gameObject))
		{	//玩家死亡时只响应为操作的结果
			return;
		}

		Controller.SyncShootDir(dir, null);
	}
	
	/// <summary>
	/// The stored data for the character comes from its CharacterStatus charID; a skill it lacks is
	/// upgraded to level 1 before use.
	/// </summary>
	public override void TryUseSkill(int skillID){
		CharacterStatus cs = GetComponent<CharacterStatus>();

		if(cs == null || cs.gamingCharData == null)
		{
			Debug.Log("characterStatus is null, skillID:" + skillID);
			return;
		}

		Debug.Log("TryUseSkill charID:" + cs.gamingCharData.charID + " " + PlayerStoreData.Instance.charData.Length + " skillID:" + skillID);

		CharacterStoreData selfChar = PlayerStoreData.Instance.getCharData(cs.gamingCharData.charID);
		if(selfChar == null)
		{
			Debug.Log("characterStoreData is null, charID:" + cs.gamingCharData.charID);
			return;
		}
		Debug.Log(skillID + " " + selfChar.GetSkill(skillID));
		if(!selfChar.HasSkill(skillID))
		{
			selfChar.UpgradeSkill(skillID, 1);
		}
		
		Controller.OnUseSkill(skillID, selfChar.GetSkill(skillID).skillLevel);
	}

	public override void TryUseItem(int itemID){
		// The guide is told first, then Controller uses the item.
		GuideManager.Instance.OnUseItem(itemID);
		Controller.OnUseItem(itemID);
	}

	public override void OnTryResurrection(){
		Controller.OnResurrection();
	}
	
	public override void ApplyDamage(BuffDmgInfo atkInfo){
		Controller.OnGetHurt(atkInfo.dmg, atkInfo.buff, atkInfo.applier);
	}
	
	public override void ApplyDamage(BulletInfo bullet){
		Controller.OnGetHurt(bullet.dmg, bullet.effect, bullet.shooter);
	}
	
	public override void OnStartDying(){

		Debug.Log("OnStartDying");

		//主角处理死亡语音
		PlayerController pc = GetComponent<PlayerController>();
		// Only the main player plays the failure voice line.
		if(pc != null && pc.isMain)
		{
			VelteLix.RoleTalkManager.instance.play(VelteLix.RoleTalkKind.GameFail);
		}

		Controller.OnProcessDying();
	}

	public override void OnDeath(){
		//当前玩家非主角死亡后，对主角(单人模式，多人模式对手)施加时间影响
		Controller.OnDeath();

		// Stays 0, pausing the game, when the main player dies; a non-main death sets 1 in both
		// branches, showing the help UI only when IsHelpDeadExistBattle is true.
		float scale = 0;
		PlayerController pc = GetComponent<PlayerController>();
		if(pc != null && !pc.isMain)
		{
			if(CommonFunction.IsHelpDeadExistBattle())
			{
				scale = 1;
				VelteLix.SceneTalkManager.instance.showHelpDeadUI();
			}
			else
			{
				scale = 1;
			}
		}

		Time.timeScale = scale;
	}
	
	public override void OnKilledEnemy(int exp){
		Controller.OnKillZombie(exp);
	}
	
	public override void OnLevelUp(int lv){
		Controller.OnPlayerLevelUp(lv);
	}
	
	public override void OnTryAddBuff(PlayerBuff buffID, float duration, float buffValue){
		Controller.OnGetBuff(buffID, duration, buffValue);	
	}
	
	public override void OnTryCollectGold(int gold){
		// With no Controller the gold is logged and dropped, not stored.
		if(Controller == null)
		{
			Debug.Log("Controller = null, name : " + transform.name + " gold : " + gold);	
		}
		else
		{
			Controller.OnGetGold(gold);
		}
	}
	
	public override void OnTryHpRecovery(int recoverHp){
		// With no Controller the heal is logged and dropped.
		if(Controller == null)
		{
			Debug.Log("Controller = null, name : " + transform.name + " recoverHp : " + recoverHp);	
		}
		else
		{
			Controller.OnGetHeal(recoverHp);
		}
	}
}
