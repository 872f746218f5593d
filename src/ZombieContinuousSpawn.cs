/*
 * Spawns zombies continuously by cycling through every wave of the ZombieSpawnManager's wave data
 * in order, wrapping back to the first. A single coroutine tick spawns a random zombie from the
 * current wave's remaining entries, pauses waveTime seconds between waves, and bursts up to
 * minZombieCount when the alive count drops low. StartSpawner must run first; StopSpawner lets the
 * loop end at its next tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieContinuousSpawn : MonoBehaviour {
	public SpawnStrategy spawnStrategy;
	public bool nearByCreateZombie=true;
	
	public int minZombieCount = 2;

    private float _waveCD;
	
	private WaveInfo waveInfo;
	
	private ZombieSpawnManager spawnManager;
	
	private float[] probability;
	
	protected ZombieSpawnManager SpawnManager {
        get {
            if (!spawnManager) {
                spawnManager = GetComponent<ZombieSpawnManager>();	
            }
            return spawnManager;
        }
    }
	
	/// <summary>
	/// The wave at _waveIndex is re-read on every access, so RefreshWaveZombie must read it before
	/// incrementing the index.
	/// </summary>
	protected WaveInfo WaveInfo
    {
        get {
			waveInfo = SpawnManager.waveData.zombieWaves[_waveIndex];
            return waveInfo;
        }
    }
	
	private float _spawnCD = 0.1f;
	
	private List<WaveZombie> _waveZombies;
	
	private bool _startSpawn;
	
	private int _waveIndex = 0;
	
	private int _waveZombieCount = 0;
	private float _waveEndTime = 0;
	
	public void StartSpawner () {
		SpawnManager.nearByCreateZombie=nearByCreateZombie;
		_startSpawn = true;
		_waveZombies = new List<WaveZombie>();
		// minZombieCount is lowered to the cap so a burst never aims for more zombies than may
		// exist.
		if (VelteLix.GameConstants.maxExistZombieNum < minZombieCount) {
			minZombieCount = VelteLix.GameConstants.maxExistZombieNum;
			Debug.Log ("minZombieCount > GameConstants.maxExistZombieNum");
		}
		RefreshWaveZombie();
		StartCoroutine(SpawnZombieTick());
	}
	
	public void StopSpawner () {
		_startSpawn = false;
	}
	
	public bool startSpawn {
		get {
			return _startSpawn;
		}
	}
	
	protected void OnDestroy() {
		// When the spawner is destroyed, unreferenced assets are released and a garbage collection
		// is forced.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	protected IEnumerator SpawnZombieTick () {
		while (_startSpawn) {
			yield return new WaitForSeconds(_spawnCD);
			
			if (!_startSpawn) {
				break;
			}
			
			if (SpawnManager.CurrentAliveZombieNum >= VelteLix.GameConstants.maxExistZombieNum) {
				continue ;
			}

			if (_waveZombies.Count == 0 && _waveCD>0) {
				if (_waveEndTime == 0) {
					Debug.Log ("Wave end index:"+_waveIndex);
					_waveEndTime = Time.time;
				}

				if ((Time.time - _waveEndTime) < _waveCD) {
					continue;
				}
				
				_waveEndTime = 0;
			}
			
			if (SpawnManager.CurrentAliveZombieNum <= minZombieCount) {
				yield return StartCoroutine (BurstSpawnZombie ());
			}
			
			// Checked again because the burst just above may have filled the cap.
			if (VelteLix.GameConstants.maxExistZombieNum <= SpawnManager.CurrentAliveZombieNum) {
				continue ;
			}
			
			SpawnZombie(SpawnManager.RandomPosition(spawnStrategy));
		}
	}
	
	private void SpawnZombie (Vector3 pos) {
		
		if (_waveZombies.Count == 0) {
				RefreshWaveZombie();
		}
		
		WaveZombie wave = _waveZombies[Random.Range (0, _waveZombies.Count)];
		// The chosen entry's singleTime sets the delay before the next tick.
		_spawnCD = wave.singleTime;
		SpawnManager.SpawnZombie (wave.zombieID, pos);
		wave.num--;
		if (wave.num == 0) {
			_waveZombies.Remove(wave);
		}
	}
	
	private IEnumerator BurstSpawnZombie () {
		int spawnNum = minZombieCount - SpawnManager.CurrentAliveZombieNum;
		for (int i = 0; i < spawnNum; i++) {
			SpawnZombie(SpawnManager.RandomPosition(spawnStrategy));
			
			if (i<(spawnNum-1)) {
				yield return new WaitForSeconds(_spawnCD);
			}
		}
	}
	
	private void RefreshWaveZombie () {
		_waveZombies.Clear();
		_waveZombieCount = 0;

		// Wraps to the first wave, so with 3 waves the order is 0, 1, 2, 0 and so on.
		if (_waveIndex >= SpawnManager.waveData.zombieWaves.Count) {
			_waveIndex = 0;
		}

       
		WaveZombie wave;
		for (int i = 0, iMax = WaveInfo.zombieList.Count; i < iMax; i++) {
			wave = WaveInfo.zombieList[i];
			// Each entry is copied so that decrementing num leaves the stored wave data intact for
			// later cycles.
			WaveZombie zombie = new WaveZombie();
			zombie.num = wave.num;
			zombie.zombieID = wave.zombieID;
			zombie.singleTime = wave.singleTime;
			_waveZombies.Add (zombie);
			_waveZombieCount += wave.num;
		}
		_waveCD = WaveInfo.waveTime;
		Debug.Log ("Create next wave _waveCD:"+_waveCD+" _waveIndex:"+_waveIndex+" waveCount:"+SpawnManager.waveData.zombieWaves.Count);
		// The index is incremented last so the WaveInfo reads above all refer to the wave just
		// loaded.
		_waveIndex++;
	}
}
