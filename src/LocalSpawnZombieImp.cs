/*
 * Implements ISpawnZombie by forwarding each spawn request to the ZombieSpawnManager on the same
 * GameObject, looked up on first use and then cached.
 */
using UnityEngine;

public class LocalSpawnZombieImp : MonoBehaviour, ISpawnZombie {
    #region Fields
    private ZombieSpawnManager	spawnManager;
    #endregion

    #region Properties
    protected ZombieSpawnManager SpawnManager {
        get {
            if (!spawnManager) {
                spawnManager = GetComponent<ZombieSpawnManager>();
            }
            return spawnManager;
        }
    }
    #endregion

    #region ISpawnZombie Methods
    public void SpawnZombie(int zombieID, Vector3 birthPos){
        SpawnManager.SpawnZombie(zombieID, birthPos);
    }
	
    #endregion
}
