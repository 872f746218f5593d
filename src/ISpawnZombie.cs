using UnityEngine;

/// <summary>
/// Brings a zombie of a kind into the battle at a birth position (locally or for the network).
/// </summary>
public interface ISpawnZombie
{
	void SpawnZombie(int zombieID, Vector3 birthPos);
}
