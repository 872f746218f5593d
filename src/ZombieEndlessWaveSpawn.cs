/*
 * Extends ZombieWaveSpawn so each finished wave raises the zombie level and play count, and spawns
 * delayed bursts at nearby positions.
 */
using UnityEngine;
using System.Collections;

public class ZombieEndlessWaveSpawn : ZombieWaveSpawn {
	public int playedWaveCount;
	
	protected override bool CheckNewWaveInfo () {
		SpawnManager.zombieLevel++;
		playedWaveCount++;
		return false;
	}
	
	protected override IEnumerator BurstSpawnZombie (int spawnNum=0) {
		for (int i = 0; i < spawnNum; i++) {
			SpawnZombie(SpawnManager.NearbyRandomPosition());
			
			if (i<(spawnNum-1)) {
				yield return new WaitForSeconds(spawnCD);
			}
		}
	}
}
