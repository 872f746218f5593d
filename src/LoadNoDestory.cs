using UnityEngine;

/// <summary>
/// Keeps its object when the next scene loads, as the player made before the first battle is.
/// </summary>
public class LoadNoDestory : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
