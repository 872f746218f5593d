/*
 * Publishes its GameObject as GameData.terrainGo while enabled and sets it back to null on
 * disable.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/Scene/SceneTerrainComponent")]
public class SceneTerrainComponent : MonoBehaviour 
{
	void OnEnable()
	{
		GameData.terrainGo = gameObject;
	}
	
	void OnDisable()
	{
		GameData.terrainGo = null;
	}
}
