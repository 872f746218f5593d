/*
 * Spawns a pooled zombie from a prefab path built from the monster's model ID, gives it that
 * monster's data, and adds LocalEnemyController if missing.
 */
using UnityEngine;

public class CreateLocalZombieObj : ICreateZombieObj{
	public GameObject InstantiateNewZombie (int zombieTypeID) {
		GameObject zombie = (GameObject)VelteLix.GamePool.spawn ("Zombie/zombie_"+StaticGameData.MonsterDatas[zombieTypeID].ModelID, Vector3.zero, Quaternion.identity, true, null);
		zombie.GetComponent<EnemyStatus>().data=StaticGameData.MonsterDatas[zombieTypeID];
		if (zombie.GetComponent<LocalEnemyController>()==null) {
			zombie.AddComponent<LocalEnemyController>();
		}
		return zombie;
	}
}
