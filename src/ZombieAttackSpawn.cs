/*
 * Runs two coroutine spawners over a ZombieSpawnManager on the same object. A general loop draws
 * zombies from wave 0 at random global positions. A timed loop drops every zombie of wave 1 inside
 * specialSpawnArea and flags the first one spawned. StartSpawner must run first: it caps the
 * global alive limit at 10 and reserves room for the special wave by subtracting that wave's size
 * from the general limit. Killing the flagged zombie shows a mission message, and StopSpawner ends
 * both loops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VelteLix;

public class ZombieAttackSpawn : MonoBehaviour {
	public bool startSpawn;
	
	public SpawnArea specialSpawnArea;
	public bool nearByCreateZombie=true;
	
	private ZombieSpawnManager spawnManager;
	private WaveInfo generalWave;
	private WaveInfo specialWave;
	
	public float specialSpawnCD = 20f;
	
	private int minZombieCount = 2;
	
	private int maxGeneralAliveZombieNumber;
	
	private GameObject sneakBoss;
	
	protected ZombieSpawnManager SpawnManager {
        get {
            if (!spawnManager) {
                spawnManager = GetComponent<ZombieSpawnManager>();	
            }
            return spawnManager;
        }
    }
	
	protected WaveInfo GeneralWaveInfo
    {
        get {
			if (generalWave==null) {
				generalWave=SpawnManager.waveData.zombieWaves[0];
			}
            return generalWave;
        }
    }
	
	protected WaveInfo SpecialWaveInfo {
		get {
			if (specialWave==null) {
				specialWave=SpawnManager.waveData.zombieWaves[1];
			}
			return specialWave;
		}
	}
	
	private float _spawnCD = 0.1f;
	
	private List<WaveZombie> _waveZombies;
	
	private bool _startSpawn;
	
	private int _waveZombieCount = 0;
	
	private float _waveEndTime = 0;
	
	private float _waveCD;
	
	public void StartSpawner () {
		SpawnManager.nearByCreateZombie=nearByCreateZombie;
		// This clamps the shared static constant itself, so every other reader of
		// maxExistZombieNum sees the cap of 10 from here on.
		if (VelteLix.GameConstants.maxExistZombieNum > 10) {
			VelteLix.GameConstants.maxExistZombieNum = 10;
		}
		startSpawn = true;
		InitMaxGeneralZombieNumber();
		_waveZombies = new List<WaveZombie>();
		RefreshWaveZombie();
		StartCoroutine("SpawnGeneralZombie");
		StartCoroutine("SpawnSpecialZombieWave");
	}
	
	public void StopSpawner () {
		startSpawn = false;
		StopCoroutine("SpawnGeneralZombie");
		StopCoroutine("SpawnSpecialZombieWave");
	}
	
	private void InitMaxGeneralZombieNumber () {
		int specialZombieCount = 0;
		WaveZombie wave;
		for (int i = 0, iMax = SpecialWaveInfo.zombieList.Count; i < iMax; i++) {
			wave = SpecialWaveInfo.zombieList[i];
			if (wave==null) {
				continue;
			}
			specialZombieCount += wave.num;
		}
		
		// Example: a cap of 10 and a special wave of 3 leave 7 general zombies; null wave entries
		// add nothing.
		maxGeneralAliveZombieNumber = VelteLix.GameConstants.maxExistZombieNum-specialZombieCount;
	}
	
	private void RefreshWaveZombie () {
		_waveZombies.Clear();
		_waveZombieCount = 0;
		
		WaveZombie wave;
		for (int i = 0, iMax = GeneralWaveInfo.zombieList.Count; i < iMax; i++) {
			wave = GeneralWaveInfo.zombieList[i];
			// Each entry is copied so that decrementing num in SpawnZombie leaves the wave data
			// untouched for the next refill.
			WaveZombie zombie = new WaveZombie ();
			zombie.num = wave.num;
			zombie.zombieID = wave.zombieID;
			zombie.singleTime = wave.singleTime;
			_waveZombies.Add (zombie);
			_waveZombieCount += wave.num;
		}
		_waveCD = GeneralWaveInfo.waveTime;
		Debug.Log ("Create next wave _waveCD:"+_waveCD+" waveCount:"+SpawnManager.waveData.zombieWaves.Count);
	}
	
	protected IEnumerator SpawnGeneralZombie () {
		while (startSpawn) {
			yield return new WaitForSeconds(_spawnCD);
			if (!startSpawn) {
				break;
			}
			
			// Once every entry is used up, the loop waits waveTime seconds from the first tick
			// that saw the list empty, and then SpawnZombie refills it. A waveTime of 0 or less
			// skips the pause.
			if ((_waveZombies.Count == 0) && (_waveCD>0)) {
				if (_waveEndTime == 0) {
					Debug.Log ("wave end");
					_waveEndTime = Time.time;
				}
				if ((Time.time - _waveEndTime) < _waveCD) {
					continue;
				}

				_waveEndTime = 0;
			}
			
			if (SpawnManager.CurrentAliveZombieNum >= GameConstants.maxExistZombieNum) {
				continue ;
			}
			
			// With minZombieCount 2 and 0 alive, the burst spawns 2 zombies before the single
			// spawn below.
			if (SpawnManager.CurrentAliveZombieNum <= minZombieCount) {
				yield return StartCoroutine (BurstSpawnZombie ());
			}
			
			// Because this is a strict comparison, spawning still happens when the alive count
			// equals the general limit. With a limit of 7 and 7 alive, an 8th is spawned.
			if (maxGeneralAliveZombieNumber < SpawnManager.CurrentAliveZombieNum) {
				continue;
			}
			
			SpawnZombie(SpawnManager.RandomPosition(SpawnStrategy.Global));
		}
	}
	
	protected IEnumerator SpawnSpecialZombieWave () {
		while (startSpawn) {
			// The wait comes first, so the first special wave appears specialSpawnCD seconds (20
			// by default) after start.
			yield return new WaitForSeconds(specialSpawnCD);
			if (!startSpawn) {
				break;
			}
			bool spawnBoss = false;
			WaveZombie wave;
			int count = SpecialWaveInfo.zombieList.Count;
			for (int i = 0; i < count; i++) {
				wave = SpecialWaveInfo.zombieList[i];
				if (wave == null){
					continue;
				}
				for (int j = 0; j < wave.num; j++) {
					yield return new WaitForSeconds(_spawnCD);
					GameObject zombie = SpawnManager.SpawnZombie (wave.zombieID, specialSpawnArea.RandomInPosition());
					// Only the first zombie of each cycle becomes sneakBoss, replacing the
					// previous cycle's, so OnZombieKilled reacts only to the latest one.
					if (!spawnBoss) {
						sneakBoss = zombie;
						zombie.GetComponent<EnemyStatus>().ShowIcon = true;
						spawnBoss = true;
					}
				}
			}

			StartCoroutine(ShowSnatchInfo());
		}
	}

	/// <summary>
	/// Picks a random remaining entry, spawns one of it, and sets the general loop's next delay to
	/// that entry's singleTime. Entries that reach zero are removed, and an empty list triggers a
	/// refill first.
	/// </summary>
	protected void SpawnZombie(Vector3 pos) {
		if (_waveZombies.Count == 0) {
			RefreshWaveZombie();
		}
		
		WaveZombie wave = _waveZombies[Random.Range (0, _waveZombies.Count)];
		SpawnManager.SpawnZombie (wave.zombieID, pos);
		wave.num--;
		_spawnCD = wave.singleTime;
		if (wave.num == 0) {
			_waveZombies.Remove(wave);
		}
	}
		
	private IEnumerator BurstSpawnZombie () {
		// Fills the shortfall up to minZombieCount, e.g. 1 alive gives 1 spawn. It waits between
		// spawns but not after the last one.
		int spawnNum = minZombieCount - SpawnManager.CurrentAliveZombieNum;
		for (int i = 0; i < spawnNum; i++) {
			SpawnZombie(SpawnManager.RandomPosition(SpawnStrategy.Global));
			if (i<(spawnNum-1)) {
				yield return new WaitForSeconds(_spawnCD);
			}
		}
	}
	
	public void OnZombieKilled (GameObject zombie) {
		if(zombie == sneakBoss)
		{
			GameData.battleSceneNGUI.ShowMissionInfo(StaticGameScripts.GetSceneScript("BattleScene").GetScript("GatherBattery"),2);
		}
	}

	private IEnumerator ShowSnatchInfo()
	{
		BattleSceneNGUI nguiScript = GameData.battleSceneNGUI;

		nguiScript.ShowSceneInfo(StaticGameScripts.GetSceneScript("BattleScene").GetScript("SneakAttackWave"),Color.red,false);
		
		// The red sneak-attack banner is hidden after 2 seconds.
		yield return new WaitForSeconds(2);
		nguiScript.DisableSceneInfo();
	}
}
