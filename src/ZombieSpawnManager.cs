/*
 * Keeps per-zombie-ID pools of zombie objects and moves them between an alive list and a dead
 * list. The spawn calls reuse pooled objects whose AI state is UnderGround and create new ones
 * through createMethod only when none is free. OnZombieKilled returns objects to the dead list and
 * trims it above 30. RandomPosition picks spawn points, usually from path points around the main
 * player that a coroutine refreshes every 2 s, and otherwise from the SpawnArea list by strategy.
 * It also lends out pooled health bars keyed by the transform they follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using VelteLix;
//ZombieSpawner
public class ZombieSpawnManager : MonoBehaviour
{
	/// <summary>
	/// Must be non-empty: GlobalRandomPosition and CloseAroundRandomPosition index it directly.
	/// </summary>
	public List<SpawnArea> spawnAreas;
	
	[HideInInspector]
	public float madZombieExtraSpeedPer = 0.5f;
	
	//僵尸的传入数据
	[HideInInspector]
	public MonsterWaveData waveData;
	[HideInInspector]
	public int zombieLevel;
	[HideInInspector]
	public int sceneID;
	[HideInInspector]
	public bool spawnMadZombie;
	
	[HideInInspector]
	public ICreateZombieObj createMethod = null;
	
	//生成的僵尸列表
	[HideInInspector]
	protected Dictionary<int, List<GameObject>> zombiesPool;
	/// <summary>
	/// aliveZombies and deadZombies partition the pooled objects by lifecycle; the pool dictionary
	/// keeps every object for its ID whatever its state.
	/// </summary>
	[HideInInspector]
	public List<GameObject> aliveZombies;
	[HideInInspector]
	public List<GameObject> deadZombies;
	[HideInInspector]
	public int CurrentAliveZombieNum
	{
		get {
			if (aliveZombies == null)
			{
				return 0;
			}
			return aliveZombies.Count;
		}
	}
	List<GameObject> players = null;		
	private List<HealthBar> avaliableHealthBarPool;
	private Dictionary<Transform,HealthBar> currentUsedHealthBar;
	
	/// <summary>
	/// Each assignment of true starts a tick coroutine; the loop ends once this is false or the
	/// component is disabled.
	/// </summary>
	public bool nearByCreateZombie	//启用是否由于边界点的随机创建
	{
		set
		{
			_nearByCreateZombie = value;
			if(_nearByCreateZombie){
				StartCoroutine(findPathAreaTick());
			}
		}
		get
		{
			return _nearByCreateZombie;
		}
	}
	
	bool _nearByCreateZombie = false;
	float _lastFindPathAreaTime = 0f;
	List<Vector3> _pathAreaList;
	/// <summary>
	/// Asks for path points within range 7000 of the main player; the results arrive later in
	/// findPathAreaComplete. With no main player it just waits and tries again.
	/// </summary>
	private System.Collections.IEnumerator findPathAreaTick () {
		float delay = 2.0f;
		while (enabled && nearByCreateZombie) {
			if(Time.time - _lastFindPathAreaTime > delay){
				GameObject _mainPlayer = CommonFunction.getMainPlayer(false);
				if(_mainPlayer == null){
					yield return new WaitForSeconds(delay);
					continue;
				}
				GameUtil.searchRangePath(_mainPlayer.transform.position, 7000, findPathAreaComplete);
				_lastFindPathAreaTime = Time.time;
			}
			yield return new WaitForSeconds(delay);
		}
	}
	
	/// <summary>
	/// Rebuilds the candidate list from points at simple distance 5 or more from the player. An
	/// empty result or a missing player clears the old list so stale points are not used.
	/// </summary>
	private void findPathAreaComplete(Events evt){
		List<Vector3> path = (List<Vector3>)evt.data.get("path");
		if(path == null || path.Count==0){
			if(_pathAreaList != null){
				_pathAreaList.Clear();
			}
			return;
		}
		GameObject _mainPlayer = CommonFunction.getMainPlayer(false);
		if(_mainPlayer == null){
			if(_pathAreaList != null){
				_pathAreaList.Clear();
			}
			return;
		}
		Vector3 pos;
		Vector3 playerPos = _mainPlayer.transform.position;
		// A fresh list is assigned rather than cleared, so a list already handed out by
		// findPathArea keeps its old points.
		_pathAreaList = new List<Vector3>();
		for(int i=0, n=path.Count; i<n; i++){
			pos = path[i];
			if(MathUtil.getSimpleDistance(pos,playerPos) < 5){
				continue;
			}
			_pathAreaList.Add(pos);
		}
	}
	
	/// <summary>
	/// Never returns null; it gives an empty list before the first search completes.
	/// </summary>
	public List<Vector3> findPathArea(){
		if(_pathAreaList == null){
			_pathAreaList = new List<Vector3>();
		}
		return _pathAreaList;
	}
	
	public void refreshPlayers()
	{
		players = new List<GameObject>(FindTag.instance.finds("Player"));
	}
	
	/// <summary>
	/// Re-queries players on every read, which overwrites the list refreshPlayers built. With
	/// several players it picks one at random. A destroyed pick gives null, and callers then fall
	/// back to GlobalRandomPosition.
	/// </summary>
	private Transform TargetPlayerPosition
	{
		get 
		{
			players = new List<GameObject>(FindTag.instance.finds("Player"));
			if (players == null || players.Count == 0)
			{
				return null;
			}
			
			if (players.Count == 1)
			{
				if(players[0])
				return players[0].transform;
				else
				return null;
			}
			
			int ran = UnityEngine.Random.Range(0, players.Count);
			if (players[ran])
			{
				return players[ran].transform;
			}
			else
			{
				players.RemoveAt(ran);
				return null;
			}
		}
	}
	
	/// <summary>
	/// Creates the lists that every other method assumes exist, and registers with
	/// SceneTalkManager.
	/// </summary>
	void Awake()
	{
		aliveZombies = new List<GameObject>();
		deadZombies = new List<GameObject>();
		zombiesPool = new Dictionary<int, List<GameObject>>();
		avaliableHealthBarPool = new List<HealthBar>();
		currentUsedHealthBar = new Dictionary<Transform, HealthBar>();
		VelteLix.SceneTalkManager.instance.spawnManager = this;
	}
	
	/// <summary>
	/// Adds five bars, one every 0.02 s, unless five or more are already present. A pool holding 3
	/// therefore grows to 8.
	/// </summary>
	public IEnumerator InitialHealthBarPool()
	{
		if(avaliableHealthBarPool != null && avaliableHealthBarPool.Count>=5){
			yield break;
		}
		GameObject barObj = null;
		int i = 0;
		while (i<5)
		{
			barObj = GamePool.spawn("Item/HealthBar", true);
			barObj.SetActive(false);
			avaliableHealthBarPool.Add(barObj.GetComponent<HealthBar>());
			yield return new WaitForSeconds(0.02f);
			++i;
		}
	}
	
	/// <summary>
	/// Prewarms seven inactive UnderGround objects at y -3 for each distinct zombie ID in this
	/// map's waves and puts them in deadZombies for reuse. It reads the map's own wave data, not
	/// the waveData field.
	/// </summary>
	public IEnumerator InitialZombiePool(int mapID)
	{
		HashMap zombieMap = new HashMap();
		MonsterWaveData waveData = StaticGameData.MonsterWaves[mapID];
		Debug.Log("Load WareData mapID:"+mapID);
		int zombieKinds = 0;//每个地图最多僵尸种类个数
		foreach (WaveInfo wave in waveData.zombieWaves)
		{
			foreach (WaveZombie zombie in wave.zombieList)
			{
				int zombieID = zombie.zombieID;
				if(!zombieMap.contains(zombieID)){
					zombieMap.put(zombieID,true);
				}else{
					continue;
				}
				// The check runs before counting, so six kinds load. A seventh new ID breaks out
				// of that wave's list, and each later wave stops at its first new ID.
				if(zombieKinds > 5){
					break;
				}
				++zombieKinds;
				Debug.Log("Load zombie:"+zombieID);
				int i = 0;
				while (i<7)
				 {	
					if (!zombiesPool.ContainsKey(zombieID))
					{
						zombiesPool.Add(zombieID, new List<GameObject>());
					}
					
					GameObject zombieObject = createMethod.InstantiateNewZombie(zombieID);
					zombieObject.GetComponent<EnemyStatus>().spawnManager = this;
					zombiesPool[zombieID].Add(zombieObject);
					ZombieAIDeadBlastState deadBlastState = zombieObject.GetComponent<ZombieAIDeadBlastState>();
					if (deadBlastState != null) {
						deadBlastState.InitDeadBlastExplosionPool();
					}
					
					EnemyStatus status = zombieObject.GetComponent<EnemyStatus>();
					status.data = StaticGameData.MonsterDatas[zombieID];
					status.Level = zombieLevel;
					ZombieAIStateController aiController = zombieObject.GetComponent<ZombieAIStateController>();
					aiController.SetState(ZombieState.UnderGround);
					aiController.spawner = this;
					deadZombies.Add(zombieObject);
					zombieObject.transform.position = new Vector3(0,-3,0);
					zombieObject.SetActive(false);
					// Creating one object per 0.02 s spreads instantiation across frames.
					yield return new WaitForSeconds(0.02f);
					++i;
				 }
			}
		}
	}
	
	
	//从池中寻找可以正在地下的僵尸，并让它出生，如果找不到则创建一个新的僵尸。
	public GameObject SpawnZombie(int zombieID, Vector3 pos)
	{
		//判断列表是否包含生成的僵尸
		if (!zombiesPool.ContainsKey(zombieID))
		{
			zombiesPool.Add(zombieID, new List<GameObject>());
		}
		
		GameObject zombieObj = null;
		
		// Reuses the first UnderGround entry for this ID and takes it off the dead list. An object
		// created below was never on that list.
		foreach (GameObject temp in zombiesPool[zombieID])
		{
			if (temp.GetComponent<ZombieAIStateController>().CurrentState == ZombieState.UnderGround)
			{
				//找到目标对象，跳出
				zombieObj = temp;
				zombieObj.SetActive(true);
				deadZombies.Remove(temp);
				break;
			}
		}

		//如果没有找到，则独立创建一个对象。
		if (!zombieObj)
		{
			zombieObj = createMethod.InstantiateNewZombie(zombieID);
			zombieObj.GetComponent<EnemyStatus>().spawnManager = this;
			
			//添加到僵尸列表
			zombiesPool[zombieID].Add(zombieObj);
		}
		
		//设置数据，调用激活和出生。
		aliveZombies.Add(zombieObj);

		EnemyStatus status = zombieObj.GetComponent<EnemyStatus>();
		status.data = StaticGameData.MonsterDatas[zombieID];
		status.Level = zombieLevel;
		
		// The birth position is sent before the state switches to Birthing.
		zombieObj.SendMessage("SetBirthPos", pos);
		zombieObj.GetComponent<ZombieAIStateController>().SetState(ZombieState.Birthing);
		zombieObj.GetComponent<ZombieAIStateController>().spawner = this;
		
		if (spawnMadZombie)
		{
			ZombieBuffManager buffManager = zombieObj.GetComponent<ZombieBuffManager>();
			MadBuff newBuff = new MadBuff(buffManager);
			newBuff.buffValue = madZombieExtraSpeedPer;
			buffManager.AddBuff(newBuff);
		}
		StartCoroutine(OnCreateZombie(zombieObj));
	
		return zombieObj;
	}
	
	
	//随机从死亡列表中寻找一个可以重生的僵尸重新生成
	public GameObject RandomSpawnZombieFromDeadList(Vector3 pos)
	{
		// Starts at a random index and wraps so every dead entry is checked once: with 4 entries
		// and ran 2, it checks 2, 3, 0, 1. It returns null when none is UnderGround or the list is
		// empty.
		int ran = UnityEngine.Random.Range(0, deadZombies.Count);		
		for (int i = 0; i < deadZombies.Count; i++)
		{
			int index = (ran + i )%deadZombies.Count;
			GameObject zombieObj = deadZombies[index];
			if (zombieObj.GetComponent<ZombieAIStateController>().CurrentState == ZombieState.UnderGround)
			{
				zombieObj.SetActive(true);
				EnemyStatus status = zombieObj.GetComponent<EnemyStatus>();
				status.data = StaticGameData.MonsterDatas[status.data.MonsterID];
				status.Level = zombieLevel;
				//设置死亡对象出生
				zombieObj.SendMessage("SetBirthPos", pos);
				zombieObj.GetComponent<EnemyController>().SetState(ZombieState.Birthing);
				zombieObj.GetComponent<ZombieAIStateController>().spawner = this;
				if (spawnMadZombie)
				{
					ZombieBuffManager buffManager = zombieObj.GetComponent<ZombieBuffManager>();
					MadBuff newBuff = new MadBuff(buffManager);
					newBuff.buffValue = madZombieExtraSpeedPer;
					buffManager.AddBuff(newBuff);
				}
				aliveZombies.Add(zombieObj);
				deadZombies.Remove(zombieObj);
				StartCoroutine(OnCreateZombie(zombieObj));
				return zombieObj;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Callers do not wait on this coroutine, so spawning continues while a scene talk triggered by
	/// the new zombie waits for its pause task.
	/// </summary>
	public IEnumerator OnCreateZombie(GameObject zombieGo)
	{
		if(SceneTalkManager.instance.OnCreateZombie(zombieGo)){
			yield return StartCoroutine(SceneTalkManager.instance.waitingTaskPause());
		}
		yield return null;
	}
	
	public Vector3 RandomPosition(SpawnStrategy strategy)
	{
		// When path points are available, about 90% of calls use one and the strategy is skipped.
		if(MathUtil.random(0f,1f) <= 0.9f && nearByCreateZombie && _pathAreaList != null && _pathAreaList.Count>0){
			//边界点随机生成
			Vector3 pos = _pathAreaList[VelteLix.MathUtil.randomInt(0,_pathAreaList.Count-1)];
			return pos;
		}
		switch(strategy)
		{
		case SpawnStrategy.CloseAround:
			return CloseAroundRandomPosition();
		case SpawnStrategy.Global:
			return GlobalRandomPosition();
		case SpawnStrategy.Nearby:
			return NearbyRandomPosition();
		}
		// Strategies not covered by the switch give the origin.
		return Vector3.zero;
	}

	public Vector3 CloseAroundRandomPosition()
	{
		Transform pos = TargetPlayerPosition;

		if(pos == null)
		{
			return GlobalRandomPosition();
		}

		// Random.Range on ints excludes the maximum, so the scale is 1 or 2. Combined with a
		// unit-circle point, this gives a horizontal offset of at most 2 units.
		Vector2 randomPos = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(1, 3);

		Vector3 spawnPos = pos.position + new Vector3(randomPos.x, 0, randomPos.y);

		// The first area containing the point wins, and the point takes that area's height.
		foreach(SpawnArea area in spawnAreas)
		{
			if (area.InArea(spawnPos))
			{
				spawnPos.y = area.height;
				return spawnPos;
			}
		}

		// Otherwise it uses the area whose center is horizontally nearest the player, compared by
		// squared distance.
		SpawnArea closeArea = spawnAreas[0];

		float sqrHorizontal = (new Vector2(pos.position.x - closeArea.centerX, pos.position.z - closeArea.centerZ)).sqrMagnitude;

		for(int i = 1;i < spawnAreas.Count;i++)
		{
			float sqrHori = (new Vector2(pos.position.x - spawnAreas[i].centerX, pos.position.z - spawnAreas[i].centerZ)).sqrMagnitude;
			if (sqrHori < sqrHorizontal)
			{
				sqrHorizontal = sqrHori;
				closeArea = spawnAreas[i];
			}
		}

		return closeArea.RandomInPosition();
	}
	
	public Vector3 NearbyRandomPosition()
	{
		Transform pos = TargetPlayerPosition;
		
		if(pos == null)
		{
			return GlobalRandomPosition();
		}
		
		Vector2 randomPos = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(1, 3);
		
		Vector3 spawnPos = pos.position + new Vector3(randomPos.x, 0, randomPos.y);
		
		foreach(SpawnArea area in spawnAreas)
		{
			if (area.InArea(spawnPos))
			{
				spawnPos.y = area.height;
				return spawnPos;
			}
		}
		
		// Each area goes into the first slot whose stored distance it beats, replacing that entry
		// without shifting it down. With squared distances 50, 20, 80 in order, slot 0 ends at 20
		// and slot 1 at 80. Areas at 100000 or more are never stored.
		SpawnArea[] findAreas = new SpawnArea[3];
		float[] findSqrHorizontals = new float[3];
		findSqrHorizontals[0] = 100000;
		findSqrHorizontals[1] = 100000;
		findSqrHorizontals[2] = 100000;
		
		int findCount = 0;
		for(int i = 0;i < spawnAreas.Count;i++)
		{			
			float sqrHori = (new Vector2(pos.position.x - spawnAreas[i].centerX, pos.position.z - spawnAreas[i].centerZ)).sqrMagnitude;
			if (findSqrHorizontals[0] > sqrHori)
			{
				findSqrHorizontals[0] = sqrHori;
				findAreas[0] = spawnAreas[i];				
				if (findCount < 1)
				{
					findCount = 1;
				}
			}
			else if (findSqrHorizontals[1] > sqrHori)
			{
				findSqrHorizontals[1] = sqrHori;
				findAreas[1] = spawnAreas[i];
				if (findCount < 2)
				{
					findCount = 2;
				}
			}
			else if (findSqrHorizontals[2] > sqrHori)
			{
				findSqrHorizontals[2] = sqrHori;
				findAreas[2] = spawnAreas[i];
				if (findCount < 3)
				{
					findCount = 3;
				}
			}
		}
		
		// Either no area lies under the starting distance or spawnAreas is empty.
		if (findCount == 0)
		{
			return GlobalRandomPosition();
		}
		// Every slot below findCount is filled, so any index drawn here is valid.
		int index = UnityEngine.Random.Range(0,findCount);
		SpawnArea closeArea = findAreas[index];

		return closeArea.RandomInPosition();
	}

	public Vector3 GlobalRandomPosition()
	{
		int index = UnityEngine.Random.Range(0,spawnAreas.Count);
		return spawnAreas[index].RandomInPosition();
	}
	
	//创建新的僵尸
	GameObject InstantiateNewZombie(int zombieID)
	{
		// The prefab path is built from the monster's ModelID; the new object also gets a
		// LocalEnemyController if it lacks one.
		GameObject zombieObject = GamePool.spawn("Zombie/zombie_"+StaticGameData.MonsterDatas[zombieID].ModelID, NearbyRandomPosition(), Quaternion.identity);
		zombieObject.GetComponent<EnemyStatus>().data = StaticGameData.MonsterDatas[zombieID];
		if(zombieObject.GetComponent<LocalEnemyController>() == null){
			zombieObject.AddComponent<LocalEnemyController>();
		}
		return zombieObject;
	}
	
	//当死亡的时候，将僵尸加入死亡列表，从活动列表中移除。
	//如果死亡列表中的僵尸超过30个，则从死亡列表中移除等待的僵尸对象，对象池中也移除
	//死之前需要更新数据:主要Kill
	public void OnZombieKilled(GameObject zombie)
	{
		deadZombies.Add(zombie);
		aliveZombies.Remove(zombie);
		if (deadZombies.Count > 30)
		{
			GameObject destroyObj = deadZombies[0];
			if (destroyObj != null)
			{
				// Taking it out of its ID pool and the dead list at once keeps both spawn calls
				// from reusing it during the 3 s destroy delay.
				zombiesPool[destroyObj.GetComponent<EnemyStatus>().data.MonsterID].Remove(destroyObj);
				StartCoroutine(DelayDestroy(destroyObj));
			}
			deadZombies.RemoveAt(0);
		}		
	}
	public void KillAllZombies()
	{
		EnemyController controller = null;
		// Zombies with DieBlasting take that state; those with only Dying take Dying; the rest are
		// left as they are.
		foreach(GameObject go in aliveZombies){
			controller = go.GetComponent<EnemyController>();
			if(controller.HasState(ZombieState.DieBlasting)){
				controller.SetState(ZombieState.DieBlasting);
			}else if(controller.HasState(ZombieState.Dying)){
				controller.SetState(ZombieState.Dying);
			}
		}
	}
	public void MadAllZombies(float extraSpeedPer)
	{
		foreach(GameObject go in aliveZombies){
			ZombieBuffManager buffManager = go.GetComponent<ZombieBuffManager>();
			MadBuff newBuff = new MadBuff(buffManager);
			newBuff.buffValue = extraSpeedPer;
			buffManager.AddBuff(newBuff);
		}
	}
	
	public void RemoveAllZombies()
	{
		
	}
	
	/// <summary>
	/// Despawns after 3 s, then clears null entries from aliveZombies so CurrentAliveZombieNum does
	/// not count them.
	/// </summary>
	IEnumerator DelayDestroy(GameObject zombie)
	{
		yield return new WaitForSeconds(3.0f);
		GamePool.despawn(zombie);
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < aliveZombies.Count; ++i)
		{
			if (aliveZombies[i] == null)
			{
				Debug.Log("NULL in AliveList");
				aliveZombies.RemoveAt(i);
				--i;//避免遍历时对列表内容的修改
			}
		}
	}
	
	/// <summary>
	/// Returns null when every bar is lent. A header that already holds a bar makes Dictionary.Add
	/// throw.
	/// </summary>
	public HealthBar RequireHealthBar(Transform header)
	{
		if (avaliableHealthBarPool.Count == 0)
		{
			return null;
		}
		HealthBar bar = avaliableHealthBarPool[0];
		avaliableHealthBarPool.RemoveAt(0);
		currentUsedHealthBar.Add(header, bar);
		bar.gameObject.SetActive(true);
		bar.followTransform = header;
		return bar;
	}

	/// <summary>
	/// Releasing a header that holds no bar does nothing.
	/// </summary>
	public void ReleaseHealthBar(Transform header)
	{
		if (currentUsedHealthBar.ContainsKey(header))
		{
			HealthBar bar = currentUsedHealthBar[header];
			currentUsedHealthBar.Remove(header);
			bar.gameObject.SetActive(false);
			bar.followTransform = null;
			avaliableHealthBarPool.Add(bar);
		}
	}
    
}
