/*
 * Runs wave-based spawning through the ZombieSpawnManager on the same object. StartSpawner copies
 * the current wave's entries into a working list and starts a tick. Each spawn interval, the tick
 * tops the alive count up to minZombieCount and spawns one zombie through the given ISpawnZombie
 * while under the global cap. When the list runs out, it waits the wave's cooldown before the next
 * wave loads. No more zombies go out once totalZombieNum have been sent, and the tick ends when
 * scene kills reach that total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;
// 波段僵尸生成器
public class ZombieWaveSpawn : MonoBehaviour
{
	public SpawnStrategy spawnStrategy;
	public int totalZombieNum;
	[HideInInspector]
	public bool isKillZombieMode = false;
	public bool nearByCreateZombie = true;
    
	protected ISpawnZombie spawnZombieImp;
    
	//等下波僵尸前的等待时间
	float _waveCD = 0;
	WaveInfo waveInfo;
	ZombieSpawnManager spawnManager;
	protected ZombieSpawnManager SpawnManager
	{
		get
		{
			if (!spawnManager)
				spawnManager = GetComponent<ZombieSpawnManager>();
			return spawnManager;
		}
	}
        
	//每一波僵尸的组成
	float[] probability;
	List<WaveZombie> _waveZombies;
    
	BattleSceneManager _sceneManager = null;
	protected BattleSceneManager SceneManager
	{
		get {
			if(_sceneManager == null){
				_sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();  
			}
			return _sceneManager;
		}
	}
	protected WaveInfo WaveInfo
	{
		get
		{
			// Reads the wave at _waveIndex, which RefreshWaveZombie advances only after loading
			// that wave.
			waveInfo = SpawnManager.waveData.zombieWaves[_waveIndex];
			return waveInfo;
		}
	}
    
	bool _startSpawn = false;
    
	int _waveIndex = 0;
	int _waveZombieCount = 0;
	float _waveEndTime = 0;
	int _outZombieCount = 0;
    
	//当前正在生成的index
	protected int currentWaveIndex
	{
		set
		{
			_waveIndex = value;
		}
		get
		{
			return _waveIndex;
		}
	}

	float _spawnCD = 0.1f;
	
	protected float spawnCD
	{
		get
		{
			return _spawnCD;
		}
	}

	protected virtual bool CheckNewWaveInfo()
	{
		return false;
	}
	
	public virtual void StartSpawner(ISpawnZombie spawnImp)
	{
		SpawnManager.nearByCreateZombie = nearByCreateZombie;
		spawnZombieImp = spawnImp;
		_startSpawn = true;  
		_waveZombies = new List<WaveZombie>();
		// Clamping to the cap keeps bursts from asking for more zombies than may exist.
		if(GameConstants.maxExistZombieNum < minZombieCount){
			minZombieCount = GameConstants.maxExistZombieNum;
			Debug.Log("minZombieCount > GameConstants.maxExistZombieNum");
		}
		RefreshWaveZombie();
		StartCoroutine(SpawnZombieTick());
	}

	public void StopSpawner()
	{
		_startSpawn = false;
	}
	
	public bool startSpawn
	{
		get
		{
			return _startSpawn ;
		}
	}

	protected void OnDestroy()
	{      
		// 切换场景，主动释放资源
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public int minZombieCount = 2;	//最小显示的僵尸个数

	protected IEnumerator SpawnZombieTick()
	{
		while (_startSpawn)
		{
			// _spawnCD is the singleTime of the entry spawned last.
			yield return new WaitForSeconds(_spawnCD);
			if(!_startSpawn){
				break;
			}
			if(checkKillCount()){
				break;
			}
			if(SpawnManager.CurrentAliveZombieNum >= GameConstants.maxExistZombieNum){
				continue;
			}

			// The first tick that sees the list empty records the end time, and nothing spawns
			// until waveTime passes. With waveTime 10 and the list emptying at 30 s, spawning
			// resumes at 40 s, and SpawnZombie then loads the next wave.
			if(_waveZombies.Count == 0 && _waveCD > 0){
				//记录上一波僵尸结束时间
				if(_waveEndTime == 0){
					Debug.Log("Wave end index:"+_waveIndex);
					_waveEndTime = Time.time;
				}
				if(Time.time - _waveEndTime < _waveCD){
					continue;
				}else{
					_waveEndTime = 0;
				}
			}

			// With minZombieCount 2 and none alive, the burst spawns 2 one interval apart, then
			// the line below adds one more if under the cap.
			if(SpawnManager.CurrentAliveZombieNum <= minZombieCount){
				yield return StartCoroutine(BurstSpawnZombie(0));
			}
			if(GameConstants.maxExistZombieNum > SpawnManager.CurrentAliveZombieNum)
			{
				SpawnZombie(SpawnManager.RandomPosition(spawnStrategy));
			}
		}
		checkKillCount();
	}
	private bool isShowFinish = false;
	private bool checkKillCount(){
		// At the total, the mode controller is told only once and the tick stops. With under 10
		// left, for example 92 of 100 killed, minZombieCount drops to 0 and bursts stop.
		if(TaskModule.Instance.SceneKills >= totalZombieNum){
			Debug.Log("~~~~~~~~~~~杀死所有的僵尸了");
			if(isShowFinish == false){
				SceneManager.gameObject.GetComponent<KillZombieModeController>().OnKillAllZombie();
			}
			isShowFinish = true;
			return true;
		}else if(totalZombieNum-TaskModule.Instance.SceneKills < 10){
			//杀完所有的僵尸之前不再补僵尸
			minZombieCount = 0;
		}
		return false;
	}

	protected void SpawnZombie(Vector3 pos){
		// Limits zombies sent out to totalZombieNum even while kills lag behind.
		if(_outZombieCount >= totalZombieNum){
			return;
		} 
		if (_waveZombies.Count == 0)
		{
			RefreshWaveZombie();
		}

		// Picks an entry uniformly, whatever its remaining count, and drops it when its count
		// reaches 0.
		WaveZombie waveZombie = _waveZombies[UnityEngine.Random.Range(0, _waveZombies.Count)];
		
		_spawnCD = waveZombie.singleTime;
		spawnZombieImp.SpawnZombie(waveZombie.zombieID, pos);
		
		waveZombie.num --;
		++_outZombieCount;
		if (waveZombie.num == 0) //当前对象已经被刷完，则移除。
		{
			_waveZombies.Remove(waveZombie);
		}
	}

	protected virtual IEnumerator BurstSpawnZombie(int spawnNum = 0)
	{
		if(spawnNum == 0){
			spawnNum = minZombieCount - SpawnManager.CurrentAliveZombieNum;
		}
		for(int i=0;i<spawnNum;++i){
			SpawnZombie(SpawnManager.RandomPosition(spawnStrategy));
			if(i<spawnNum-1){
				yield return new WaitForSeconds(_spawnCD);
			}
		}
	}

	/// <summary>
	/// Copies each entry so that decrementing num leaves the static wave data intact. The wave
	/// number shown is 1-based, and the index advances after loading.
	/// </summary>
	private void RefreshWaveZombie()
	{
		_waveZombies.Clear();
		_waveZombieCount = 0;
		// Past the last wave, normal mode steps back 20 waves, not below 0 (for example, 25 waves
		// at index 25 goes back to 5), while kill mode restarts at 0.
		if (_waveIndex >= SpawnManager.waveData.zombieWaves.Count)
		{
			if(!isKillZombieMode){
				_waveIndex = Mathf.Max(0, _waveIndex - 20);
			}else{
				_waveIndex = 0;
			}
		}
		
		WaveZombie zombie = null;
		for(int i = 0, cnt = WaveInfo.zombieList.Count; i < cnt; ++i)
		{
			zombie = WaveInfo.zombieList[i];
			WaveZombie _zombieTemp = new WaveZombie();
			_zombieTemp.num = zombie.num;
			_zombieTemp.zombieID = zombie.zombieID;
			_zombieTemp.singleTime = zombie.singleTime;
			_waveZombies.Add(_zombieTemp);
			_waveZombieCount += zombie.num;
		}
		
		_waveCD = WaveInfo.waveTime;
		GameData.battleSceneNGUI.ShowWaveInfo(_waveIndex+1, SpawnManager.waveData.zombieWaves.Count);
		GuideManager.Instance.OnSpawnZombieWave(SpawnManager.sceneID, _waveIndex+1);
		CheckNewWaveInfo();
		Debug.Log("Create next wave _waveCD:"+_waveCD+" _waveIndex:"+_waveIndex+" waveCount:"+SpawnManager.waveData.zombieWaves.Count);
		_waveIndex++;
	}
}
