/*
 * Holds per-object state for scene objects: transform values, active and collider flags, timing
 * values, joint and color maps, and an open-ended data map. SceneGameObjectData adds this
 * component when it is missing.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/SaveData")]
public class SaveData : MonoBehaviour 
{
	/// <summary>
	/// This static is shared by all instances and starts at 1000; no code here changes it.
	/// </summary>
	public static int IDIndex = 1000;
	
	public float lastGCTime = 0;
	public string ID = string.Empty;
	public string libraryName = string.Empty;
	public HashMap jointPosMap = new HashMap();
	public HashMap jointRatMap = new HashMap();
	public bool isRendering = true;
	public HashMap colorMap = new HashMap();
	public int displayLevel = 10;
	public bool fromGamePool = true;
	
	public Vector3 rotation = new Vector3();
	public Vector3 scale = Vector3.zero;
	public Vector3 position = Vector3.zero;
	public bool colliderEnabled = false;
	public bool objectActive = true;
	public float _curtTime = 0f;
	public float _lastTime = 0f;
	public bool gc = false;
	
	/// <summary>
	/// It is exposed only through the read-only data property, so callers can change the map's
	/// contents but cannot replace the map.
	/// </summary>
	private HashMap _data = new HashMap();
	public HashMap data
	{
		get
		{
			return _data;
		}
	}
}
