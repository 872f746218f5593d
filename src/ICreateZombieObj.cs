using UnityEngine;

/// <summary>
/// Builds the object of a new zombie of a kind for the spawn manager's pool.
/// </summary>
public interface ICreateZombieObj
{
	GameObject InstantiateNewZombie(int zombieTypeID);
}
