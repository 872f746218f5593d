/*
 * Runs a boss encounter over a ZombieSpawnManager. StartSpawn spawns every boss of wave 0 at
 * nearby random positions, hooks their hurt events and fills the boss life bar. SummonWave then
 * restarts a minion batch from wave 1 every 50 seconds. SpawnWaveZombie drains that batch one at a
 * time while the global alive cap allows, and SpawnZombie stops it once the batch is spent.
 * OnZombieKilled removes dead bosses; when none remain it hides the bar, stops both coroutines and
 * notifies BossModeController, and otherwise the bar switches to the next boss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VelteLix;

public class ZombieBossSpawn : MonoBehaviour {
	public bool startSummon;
	public bool isActive;
	
	public float healthPercentage = 1.0f;
	public BossLife bossLifeUI;
	public bool showBar;
	public string bossName = string.Empty;
	public bool nearByCreateZombie = true;
	
	private ZombieSpawnManager spawnManager;
	
	private BossModeController modeController;
	
	private List<GameObject> aliveBossList;
	private GameObject currentBoss;

	private TextScript scripts;
	
	private WaveInfo bossWaveInfo;
	private WaveInfo summonWaveInfo;
	
	private int maxSpawnBurst = 8;
	
	protected int totalUnspawnZombieNum;
	
	protected List<WaveZombie> unspawnZombies;
	
	private float _spawnCD = 0.1f;
	
	private int _waveZombieCount = 0;
	
	private float _waveEndTime = 0;
	
	private float _summonCD = 50;
	
	private float _waveCD;
	
	private ZombieSpawnManager SpawnManager {
        get {
            if (!spawnManager) {
                spawnManager = GetComponent<ZombieSpawnManager>();	
            }
            return spawnManager;
        }
    }

	private BossModeController ModeController {
		get {
			if(!modeController) {
				// Found by object name once, then cached; the scene needs an object named
				// BattleSceneManager carrying a BossModeController.
				modeController = GameObject.Find("BattleSceneManager").GetComponent<BossModeController>();
			}
			
			return modeController;
		}
	}
	
	public WaveInfo BossWaveInfo
    {
        get {
			if (bossWaveInfo == null) {
				bossWaveInfo=SpawnManager.waveData.zombieWaves[0];
			}
            return bossWaveInfo;
        }
    }
	
	public WaveInfo SummonWaveInfo
    {
        get {
			if (summonWaveInfo == null) {
				summonWaveInfo=SpawnManager.waveData.zombieWaves[1];
			}
            return summonWaveInfo;
        }
    }

	public void StartSpawn () {
		SpawnManager.nearByCreateZombie=nearByCreateZombie;
		
		scripts = StaticGameScripts.GetSceneScript("BattleScene");
		aliveBossList = new List<GameObject>();
		isActive = true;
		showBar = true;
		
		WaveZombie wave;
		EnemyStatus enemyStatu=null;
		Texture icon;
		GameObject boss;
		for (int i = 0, iMax = BossWaveInfo.zombieList.Count; i < iMax; i++) {
			wave = BossWaveInfo.zombieList[i];
			if (wave == null) {
				continue;
			}
			for (int j = 0; j < wave.num; j++) {
				boss = SpawnManager.SpawnZombie(wave.zombieID, SpawnManager.NearbyRandomPosition());
				enemyStatu = boss.GetComponent<EnemyStatus>();
				enemyStatu.OnHurt += OnBossHurt;
				enemyStatu.ShowIcon=true;
				aliveBossList.Add(boss);
			}
		}
		
		// Wave 0 must yield at least one boss here. The first boss spawned sets the initial name
		// and portrait.
		enemyStatu=aliveBossList[0].GetComponent<EnemyStatus>();
		bossName = scripts.GetScript("BossName" + enemyStatu.data.ModelID);
		int picID=enemyStatu.data.ModelID;
		
		bossLifeUI.BossName = bossName;
		for(int i = 0; i < bossLifeUI.bossPics.Count; i++)
		{
			icon = bossLifeUI.bossPics[i];
			if(icon == null) {
				continue;
			}
			// The portrait is chosen by matching texture names to the model ID. The last match
			// wins, and with no match BossHead keeps its previous value.
			if(icon.name == "bg_Zombie_instructions_" + picID) 
			{
				bossLifeUI.BossHead = "bg_Zombie_instructions_" + picID;
				Debug.Log ("Find BossPic Boss:"+icon);
			}
		}
		Debug.Log ("Show Boss:"+picID);
		bossLifeUI.IsShow = true;

		StartCoroutine("SummonWave");
	}
	
	private IEnumerator SummonWave () {
		while (isActive) {
			GameData.battleSceneNGUI.ShowWaveInfo(0, 0);
			// SpawnWaveZombie restarts fresh below each cycle.
			StopCoroutine("SpawnWaveZombie");
			if (unspawnZombies != null) {
				unspawnZombies.Clear();
			}
			int totalZombieThisWave = 0;
			totalUnspawnZombieNum = 0;
			// A fresh list replaces the batch each cycle, so minions left unspawned from the
			// previous cycle are dropped, not carried over.
			unspawnZombies = new List<WaveZombie>();
			int count = SummonWaveInfo.zombieList.Count;
			for (int i = 0; i < count; i++) {
				WaveZombie wave = SummonWaveInfo.zombieList[i];
				if (wave == null) {
					continue;
				}
				WaveZombie zombie = new WaveZombie();
				zombie.zombieID = wave.zombieID;
				zombie.num = wave.num;
				zombie.singleTime = wave.singleTime;
				
				unspawnZombies.Add(zombie);
				// totalUnspawnZombieNum is reset before this loop, so it counts only this cycle's
				// minions.
				totalUnspawnZombieNum += wave.num;
				totalZombieThisWave += wave.num;
			}
			startSummon = true;
			StartCoroutine("SpawnWaveZombie");
			// The 50-second period counts from the start of each batch, whether or not the
			// previous batch has finished.
			yield return new WaitForSeconds(_summonCD);
		}
	}
	
	/// <summary>
	/// Spawns spawnNum minions back to back at nearby positions with no delay, each one taken from
	/// the current batch.
	/// </summary>
	private void BurstSpawnZombie (int spawnNum) {
		for (int i = 0; i < spawnNum; i++) {
			SpawnZombie(SpawnManager.NearbyRandomPosition());
		}
	}
		
	
	protected IEnumerator SpawnWaveZombie () {
		while (startSummon) {
			yield return new WaitForSeconds(_spawnCD);
			// At the cap the loop keeps polling every _spawnCD instead of ending, so summoning
			// resumes once zombies die.
			if (GameConstants.maxExistZombieNum <= SpawnManager.CurrentAliveZombieNum) {
				continue ;
			}
			SpawnZombie(SpawnManager.NearbyRandomPosition());
		}
	}
	
	protected void SpawnZombie (Vector3 pos) {
		// The count is checked before it is taken down, so when it reaches zero summoning stops
		// without spawning; e.g. a total of 5 spawns 5.
		if (totalUnspawnZombieNum == 0) {
			startSummon = false;
			return ;
		}
		totalUnspawnZombieNum--;
		int index = Random.Range(0, unspawnZombies.Count);
		WaveZombie wave = unspawnZombies[index];
		// The chosen entry's singleTime becomes the delay before the next SpawnWaveZombie tick.
		_spawnCD = wave.singleTime;
		unspawnZombies[index].num--;
		if (unspawnZombies[index].num == 0) {
			// Removing exhausted entries keeps Random.Range choosing only entries with minions
			// left.
			unspawnZombies.RemoveAt(index);
		}
		
		SpawnManager.SpawnZombie (wave.zombieID, pos);
	}
	
	public void OnZombieKilled (GameObject zombie) {
		if (!isActive) {
			return;
		}
		// Kills of non-boss zombies are ignored here.
		if (aliveBossList.Contains(zombie)) {
			aliveBossList.Remove(zombie);
			if (aliveBossList.Count == 0) {
				GamePool.despawn (bossLifeUI.gameObject);
				isActive = false;
				StopCoroutine("SummonWave");
				StopCoroutine("SpawnWaveZombie");
				ModeController.OnAllBossKilled();
			}
			else
			{
				EnemyStatus stats = aliveBossList[0].GetComponent<EnemyStatus>();
				// The bar moves to aliveBossList[0], the earliest-spawned survivor, with its
				// health recomputed from its status.
				healthPercentage = stats.currentHealth / stats.MaxHP;
				bossName=scripts.GetScript("BossName"+stats.data.ModelID);
				bossLifeUI.BossName =bossName;
				bossLifeUI.HpPercentage =healthPercentage;
				
				int picID1=stats.data.ModelID;
				Debug.Log("bg_Zombie_instructions_"+picID1);
				Texture icon;
				int count1 = 0;
				count1 = bossLifeUI.bossPics.Count;
				for(int i = 0; i < count1; i++)
				{
					icon = bossLifeUI.bossPics[i];
					if(icon == null) {
						continue;
					}
					
					if(icon.name == "bg_Zombie_instructions_" + picID1) 
					{
						bossLifeUI.BossHead = "bg_Zombie_instructions_" + picID1;
					}
				}
				
				// Setting currentBoss keeps OnBossHurt from redoing the name and portrait lookup
				// on that boss's next hit.
				currentBoss=aliveBossList[0];
			}
		}
	}
	
	/// <summary>
	/// Called through EnemyStatus.OnHurt for any boss. The label and portrait change only when a
	/// different boss is hit, while the bar always shows the hit boss's ratio, e.g. 300 of 1200
	/// gives 0.25.
	/// </summary>
	private void OnBossHurt (GameObject boss, float currentHp, float maxHp) {
		
		if(currentBoss != boss)
		{
			currentBoss=boss;
			
			bossName=scripts.GetScript("BossName"+boss.GetComponent<EnemyStatus>().data.ModelID);
			bossLifeUI.BossName =bossName;
			int picID1=boss.GetComponent<EnemyStatus>().data.ModelID;
			
			Texture icon;
			int count1 = 0;
			count1 = bossLifeUI.bossPics.Count;
			for(int i = 0; i < count1; i++)
			{
				icon = bossLifeUI.bossPics[i];
				if(icon == null) {
					continue;
				}
				
				if(icon.name == "bg_Zombie_instructions_" + picID1) 
				{
					bossLifeUI.BossHead = "bg_Zombie_instructions_" + picID1;
				}
			}
			
		}
		healthPercentage = currentHp / maxHp;
		bossLifeUI.HpPercentage=healthPercentage;
	}
}
