/*
 * Batches meshes by location and material into combined meshes. addChild maps an object's world
 * X/Z position to one cell of an 11x11 grid laid over rectRange, and queues one CombineInstance
 * per submesh under that cell's material name. refresh then goes through each dirty cell, destroys
 * the cell's previous combined objects, and builds one new GameObject per material under a shared
 * container that persists across scene loads. Queued instances are dropped after combining, so a
 * cell's objects must be re-added before the next refresh rebuilds it.
 */
using UnityEngine;
using System.Collections;
using VelteLix;
using System.Collections.Generic;

[AddComponentMenu("Game/Mesh/CombineMeshes")]
public class CombineMeshes : MonoBehaviour 
{
	/// <summary>
	/// The container is static, so every CombineMeshes shares one, created once and kept across
	/// scene loads.
	/// </summary>
	private static GameObject _container = null;
	
	private CombineMeshesBean[,] _meshArray;
	private Rect _rectRange = new Rect(0f, 0f, 100f, 100f);
	private float _cellWidth = 10f;
	private bool _start = false;
	/// <summary>
	/// With the default 100-unit range and 10-unit cells, position offsets from 0 to 109.99 map to
	/// indices 0 through 10. Anything beyond that is clamped into the last cell.
	/// </summary>
	private int _meshArrayLen = 11;
	
	void Start()
	{
		_start = true;
		init();
	}
	
	private void init()
	{
		if (_meshArray == null)
		{
			// addChild does not call init, so it must come after Start, clear or refresh; until
			// then _meshArray is null.
			_meshArray = new CombineMeshesBean[_meshArrayLen, _meshArrayLen];
		}
		if (_container == null)
		{
			_container = new GameObject();
			_container.name = "CombineMeshes";
			DontDestroyOnLoad(_container);
		}
	}
	
	public bool start
	{
		get
		{
			return _start;
		}
	}
	
	public Rect rectRange
	{
		get
		{
			return _rectRange;
		}
		set
		{
			_rectRange = value;
		}
	}
	
	public float cellWidth
	{
		get
		{
			return _cellWidth;
		}
		set
		{
			_cellWidth = value;
		}
	}
	
	public void clear()
	{
		init();
		int i = 0;
		int k = 0;
		CombineMeshesBean bean;
		List<GameObject> list;
		GameObject go;
		for(i = 0; i < _meshArrayLen; i++)
		{
			for(k = 0; k < _meshArrayLen; k++)
			{
				bean = _meshArray[i,k];
				if (bean == null)
					continue;
				
				// The cell is marked dirty so the next refresh rebuilds it. With its maps cleared,
				// that rebuild creates nothing.
				bean.needRefresh = true;
				if (bean.list != null)
				{
					list = bean.list;
					for (int j = 0; j < list.Count; j++)
					{
						go = list[j];
						if (go == null)
							continue;
						
						GameObject.Destroy(go);
					}
					list.Clear();
				}
				if (bean.matMap != null)
				{
					bean.matMap.clear();
				}
				if (bean.matNameMap != null)
				{
					bean.matNameMap.clear();
				}
			}
		}
	}
	
	public void addChild(GameObject go)
	{
		if (go == null)
			return;
		
		Vector3 position = go.transform.position;
		
		Vector2 gridPosition = getGridPosition(position);
		int x = (int)gridPosition.x;
		int y = (int)gridPosition.y;
		
		CombineMeshesBean bean = _meshArray[x,y];
		if (bean == null)
		{
			bean = new CombineMeshesBean();
			
			_meshArray[x,y] = bean;
		}
		
		MeshFilter filter = go.GetComponent<MeshFilter>();
		// The object must have a MeshFilter with a shared mesh; otherwise this line and the next
		// ones throw.
		MeshRenderer renderer = filter.GetComponent<MeshRenderer>();
		
		if (renderer == null)
		{
			Debug.Log("MeshRenderer is null, name:" + filter.name);
			return;
		}
		
		// Submesh index i pairs with material i, so an object whose counts differ is skipped
		// entirely.
		if (filter.sharedMesh.subMeshCount != renderer.sharedMaterials.Length)
		{
			Debug.Log("subMeshCount not equals sharedMaterials, name:" + filter.name);
			return;
		}
					
		bean.needRefresh = true;
		for (int i = 0; i < filter.sharedMesh.subMeshCount; i++)
		{
			CombineInstance instance = new CombineInstance();
			// The world matrix is baked into the vertices, which is why each combined object is
			// placed at the origin.
			instance.transform = filter.transform.localToWorldMatrix;
			instance.subMeshIndex = i;
			instance.mesh = filter.sharedMesh;
			
			Material mat = renderer.sharedMaterials[i];
			
			// Instances are grouped by material name, so different materials that share a name are
			// merged, and the first one registered is used for all of them.
			List<CombineInstance> ls = (List<CombineInstance>)bean.matMap.get(mat.name);
			if (ls == null)
			{
				ls = new List<CombineInstance>();
				bean.matMap.put(mat.name, ls);
				bean.matNameMap.put(mat.name, mat);
			}
			ls.Add(instance);
		}
	}
	
	public void refresh()
	{
		int i = 0;
		int j = 0;
		int k = 0;
		init();
		for (i = 0; i < _meshArrayLen; i++)
		{
			for (j = 0; j < _meshArrayLen; j++)
			{
				CombineMeshesBean bean = _meshArray[i,j];
				if (bean == null)
					continue;
				
				if (bean.needRefresh == false)
					continue;
				
				bean.needRefresh = false;
				
				List<GameObject> oldList = bean.list;
				
				// Combined objects from the previous refresh are destroyed before this cell is
				// rebuilt.
				for (k = 0; k < oldList.Count; k++)
				{
					GameObject go = oldList[k];
					if (go == null)
						continue;
					
					GameObject.Destroy(go);
				}
				oldList.Clear();
				
				List<Material> materials = new List<Material>();
				
				ArrayList arrayList = bean.matMap.getKeyList();
				// A dirty cell with nothing queued ends up empty, because its old objects were
				// already destroyed.
				if (arrayList == null || arrayList.Count == 0)
						continue;
			
				for (k = 0; k < arrayList.Count; k++)
				{
					string key = (string)arrayList[k];
					if (key == null)
						continue;
					
					List<CombineInstance> list = (List<CombineInstance>)bean.matMap.get(key);
					if (list == null)
						continue;

					Material mat = (Material)bean.matNameMap.get(key);
					if (mat == null)
						continue;
					
					materials.Clear();
					materials.Add(mat);
					
					GameObject go = new GameObject();
					// For example, cell (2,3) with a material named Stone produces an object named
					// Material-2-3-Stone.
					go.name = "Material-" + i + "-" + j + "-" + mat.name;
					MeshFilter newFilter = go.AddComponent<MeshFilter>();
					MeshRenderer newRenderer = go.AddComponent<MeshRenderer>();

					newFilter.mesh = new Mesh();
					// By default CombineMeshes merges all instances into one submesh, which
					// matches the single material given to the renderer.
					newFilter.mesh.CombineMeshes(list.ToArray());

					newRenderer.materials = materials.ToArray();
					go.transform.parent = _container.transform;
					go.transform.position = Vector3.zero;

					oldList.Add(go);

					DontDestroyOnLoad(go);
				}
				
				// The queues are cleared after combining, so a later refresh of this cell only has
				// what was added since.
				bean.matMap.clear();
				bean.matNameMap.clear();
			}
		}
		
	}
	
	/// <summary>
	/// Rect x maps to world X and rect y to world Z. For example, with the rect at (0,0) and
	/// 10-unit cells, position (25, 0, -3) gives px 25 and py -3. That yields x 2 and y 0, since
	/// the int cast of -0.3 truncates to 0. A position with x = 150 gives 15, which is clamped to
	/// 10.
	/// </summary>
	public Vector2 getGridPosition(Vector3 position)
	{
		Vector2 point = Vector2.zero;
		int x, y;
		float px, py;
		px = position.x - _rectRange.x;
		py = position.z - _rectRange.y;
		x = (int)(px / _cellWidth);
		y = (int)(py / _cellWidth);
		if (x < 0)
			x = 0;
		if (y < 0)
			y = 0;
		if (x >= _meshArrayLen)
			x = _meshArrayLen - 1;
		if (y >= _meshArrayLen)
			y = _meshArrayLen - 1;
		
		point.x = x;
		point.y = y;
		 
		return point;
	}
}

namespace VelteLix
{
/// <summary>
/// Holds the state of one grid cell: the combined objects built for it, a dirty flag, queued
/// instances keyed by material name, and the material for each name.
/// </summary>
public class CombineMeshesBean
{
		public List<GameObject> list = new List<GameObject>();
		public bool needRefresh = false;
		public HashMap matMap = new HashMap();
		public HashMap matNameMap = new HashMap();
}
}
