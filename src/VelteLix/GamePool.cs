using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// 对象池: makes objects from prefabs (by Resources path or by prefab object) and takes them
	/// back. A returned object is hidden under the pool's own root, which survives scene loads,
	/// and handed out again before a new copy is made. clearPool hands the returned ones back to
	/// the scene.
	/// </summary>
	public class GamePool
	{
		private static GamePool _instance;
		public static GamePool instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GamePool();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Resources path -> loaded prefab; a path that is not there is kept as null.
		/// </summary>
		private Dictionary<string, GameObject> _prefabMap = new Dictionary<string, GameObject>();
		/// <summary>
		/// Prefab -> its returned copies, waiting to be handed out again.
		/// </summary>
		private Dictionary<GameObject, List<GameObject>> _freeMap = new Dictionary<GameObject, List<GameObject>>();
		/// <summary>
		/// Every copy the pool made -> its prefab.
		/// </summary>
		private Dictionary<GameObject, GameObject> _prefabOfMap = new Dictionary<GameObject, GameObject>();
		private GameObject _root;

		//------静态入口------
		public static GameObject spawn(string path, bool active = true)
		{
			return instance.createGameObject(path, active, null);
		}

		public static GameObject spawn(string path, Vector3 position, Quaternion rotation, bool active = true, Transform parent = null)
		{
			GameObject go = instance.create(instance.loadPrefab(path), active, true, position, rotation);
			if (go != null && parent != null)
			{
				go.transform.parent = parent;
			}
			return go;
		}

		public static GameObject spawn(GameObject prefab, bool active = true)
		{
			return instance.create(prefab, active, false, Vector3.zero, Quaternion.identity);
		}

		public static GameObject spawn(GameObject prefab, Vector3 position, Quaternion rotation, bool active = true)
		{
			return instance.create(prefab, active, true, position, rotation);
		}

		public static void despawn(GameObject go)
		{
			instance.gcGameObject(go);
		}

		/// <summary>
		/// True when go was returned to the pool and not handed out again.
		/// </summary>
		public static bool inGCPool(GameObject go)
		{
			if (go == null)
			{
				return false;
			}
			GameObject prefab;
			List<GameObject> freeList;
			return instance._prefabOfMap.TryGetValue(go, out prefab)
				&& instance._freeMap.TryGetValue(prefab, out freeList)
				&& freeList.Contains(go);
		}

		//------实例方法------
		/// <summary>
		/// A copy of the prefab at path under Resources, under parent when given; null when there
		/// is no such prefab.
		/// </summary>
		public GameObject createGameObject(string path, bool active, Transform parent = null)
		{
			GameObject go = create(loadPrefab(path), active, false, Vector3.zero, Quaternion.identity);
			if (go == null)
			{
				Debug.Log("GamePool: no prefab at " + path);
				return null;
			}
			if (parent != null)
			{
				go.transform.parent = parent;
			}
			return go;
		}

		/// <summary>
		/// Returns go to the pool. An object the pool did not make is destroyed.
		/// </summary>
		public void gcGameObject(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			GameObject prefab;
			if (!_prefabOfMap.TryGetValue(go, out prefab) || prefab == null)
			{
				_prefabOfMap.Remove(go);
				Object.Destroy(go);
				return;
			}
			List<GameObject> freeList = freeListOf(prefab);
			// A returned object that its owner switched on again without the pool (a bullet of a
			// gun's own list) is only hidden again.
			go.SetActive(false);
			if (freeList.Contains(go))
			{
				return;
			}
			go.transform.parent = root.transform;
			freeList.Add(go);
		}

		/// <summary>
		/// Forgets every returned object and the loaded prefabs. A returned object may still be
		/// its owner's (a bullet of a gun's own list), so it is not destroyed: it goes back to the
		/// scene, and the next scene load destroys it.
		/// </summary>
		public void clearPool()
		{
			foreach (List<GameObject> freeList in _freeMap.Values)
			{
				for (int i = 0; i < freeList.Count; ++i)
				{
					if (freeList[i] != null)
					{
						_prefabOfMap.Remove(freeList[i]);
						freeList[i].transform.parent = null;
					}
				}
				freeList.Clear();
			}
			_freeMap.Clear();
			_prefabMap.Clear();
		}

		/// <summary>
		/// Loads the map's scene items ahead of the battle, one frame at a time.
		/// </summary>
		public IEnumerator PreLoadBattleResource(string mapId)
		{
			loadPrefab("SceneItem/SceneItem_" + mapId);
			yield return null;
		}

		//------内部------
		private GameObject root
		{
			get
			{
				if (_root == null)
				{
					_root = new GameObject("GamePool");
					Object.DontDestroyOnLoad(_root);
				}
				return _root;
			}
		}

		private GameObject loadPrefab(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			GameObject prefab;
			if (!_prefabMap.TryGetValue(path, out prefab) || prefab == null)
			{
				prefab = Resources.Load(path) as GameObject;
				_prefabMap[path] = prefab;
			}
			return prefab;
		}

		private List<GameObject> freeListOf(GameObject prefab)
		{
			List<GameObject> freeList;
			if (!_freeMap.TryGetValue(prefab, out freeList))
			{
				freeList = new List<GameObject>();
				_freeMap[prefab] = freeList;
			}
			return freeList;
		}

		/// <summary>
		/// A returned copy of prefab placed as a new copy would be, or a new copy; with hasPose at
		/// position and rotation. It is placed before it is shown.
		/// </summary>
		private GameObject create(GameObject prefab, bool active, bool hasPose, Vector3 position, Quaternion rotation)
		{
			if (prefab == null)
			{
				return null;
			}
			GameObject go = null;
			List<GameObject> freeList = freeListOf(prefab);
			while (freeList.Count > 0 && go == null)
			{
				// Objects destroyed by their scene while returned, and returned objects their owner
				// switched on again, are skipped.
				go = freeList[freeList.Count - 1];
				freeList.RemoveAt(freeList.Count - 1);
				if (go != null && go.activeSelf)
				{
					go = null;
				}
			}
			if (go != null)
			{
				go.transform.parent = null;
				go.transform.localPosition = prefab.transform.localPosition;
				go.transform.localRotation = prefab.transform.localRotation;
				go.transform.localScale = prefab.transform.localScale;
				if (hasPose)
				{
					go.transform.position = position;
					go.transform.rotation = rotation;
				}
			}
			else
			{
				go = hasPose ? (GameObject)Object.Instantiate(prefab, position, rotation) : (GameObject)Object.Instantiate(prefab);
				_prefabOfMap[go] = prefab;
			}
			if (go.activeSelf != active)
			{
				go.SetActive(active);
			}
			return go;
		}
	}
}
