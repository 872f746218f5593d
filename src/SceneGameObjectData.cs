/*
 * Keeps its GameObject registered with SceneManager.instance while the object is alive and
 * enabled, and unregisters it on disable or destroy. Before registering, it makes sure a SaveData
 * exists and sets fromGamePool to false.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/Scene/SceneGameObjectData")]
public class SceneGameObjectData : MonoBehaviour 
{
	void Awake()
	{
		// On first activation both Awake and OnEnable run, so addGo is called twice for the same
		// object.
		SaveData saveData = gameObject.GetComponent<SaveData>();
		if (saveData == null)
		{
			saveData = gameObject.AddComponent<SaveData>();
		}
		
		saveData.fromGamePool = false;
		
		SceneManager.instance.addGo(gameObject);
	}
	
	void OnEnable()
	{
		SaveData saveData = gameObject.GetComponent<SaveData>();
		if (saveData == null)
		{
			saveData = gameObject.AddComponent<SaveData>();
		}
		
		saveData.fromGamePool = false;
		
		SceneManager.instance.addGo(gameObject);
	}
	
	void OnDisable()
	{
		SceneManager.instance.removeGo(gameObject);
	}
	
	void OnDestroy()
	{
		SceneManager.instance.removeGo(gameObject);
	}
}
