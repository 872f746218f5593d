/*
 * Hides the renderers of registered bullet objects and redraws them as one merged mesh per
 * material name, rebuilt on each frame. A lazily created singleton must be started first: start
 * builds the container, lists and maps and subscribes tick to ENTER_FRAME, while stop destroys the
 * container and unsubscribes. addBullet and removeBullet edit the bullet list, set _needRefresh
 * and run tick at once. tick regroups every bullet's submeshes by material name into
 * CombineInstance lists and writes each list into a reused child object under the container.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix 
{
    // 子弹合并管理器
    public class BulletCombineManager : EventDispatcher
    {
        // 单例
        private static BulletCombineManager _instance;

        /// <summary>
        /// Root object at the world origin that parents every merged-material object, so destroying
        /// it in stop removes them all.
        /// </summary>
        private UnityEngine.GameObject _container;

        /// <summary>
        /// Material name to the list of CombineInstance for that material. Rebuilt on every
        /// tick.
        /// </summary>
        private HashMap _matMap;
        /// <summary>
        /// Material name to the Material first met with that name during the current tick, used to
        /// give the merged object its renderer material; cleared and rebuilt together with _matMap.
        /// </summary>
        private HashMap _matNameMap;
        /// <summary>
        /// _matGoMap and _matGoList hold the same merged objects, one per material name, and
        /// persist across ticks: the map finds an object by name, and the list lets tick walk all
        /// of them when hiding.
        /// </summary>
        private HashMap _matGoMap;
        private List<UnityEngine.GameObject> _matGoList;

        private List<BulletCombineBean> _bulletBeanList;
        /// <summary>
        /// Set by start, addBullet and removeBullet so that the next tick hides every merged object
        /// before reactivating only those whose material is still in use.
        /// </summary>
        private bool _needRefresh;
        
        public BulletCombineManager()
        {
            init();
        }

        /// <summary>
        /// Creates the manager on first read and returns that same object afterwards; construction
        /// does not call start, so callers must start it before adding bullets.
        /// </summary>
        public static  BulletCombineManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BulletCombineManager();
                }
                return _instance;
            }
        }

        private void init()
        {

        }

        /// <summary>
        /// Must run before addBullet, removeBullet, containsBullet, tick or stop, because the lists
        /// and maps they use are first created here.
        /// </summary>
        public void start()
        {
            Debug.Log("BulletCombineManager start");
            if (_container != null)
            {
                _container = null;
            }

            _container = new UnityEngine.GameObject();
            _container.name = "BulletCombine";
            _container.transform.position = Vector3.zero;
            _container.transform.rotation = Quaternion.Euler(Vector3.zero);

            _bulletBeanList = new List<BulletCombineBean>();
            _matGoList = new List<UnityEngine.GameObject>();

            _matGoMap = new HashMap(null);
            _matMap = new HashMap(null);
            _matNameMap = new HashMap(null);

            _needRefresh = true; 

            addEventListener(Events.ENTER_FRAME, tick);
        }

        /// <summary>
        /// Undoes start: destroys the container along with its merged children, empties the bullet
        /// list and maps, and unsubscribes tick so it no longer runs each frame.
        /// </summary>
        public void stop()
        {
            Debug.Log("BulletCombineManager stop");
            if (_container != null)
            {
                UnityEngine.GameObject.Destroy(_container);
            }
            _bulletBeanList.Clear();
            _matMap.clear();
            _matNameMap.clear();
            _matGoMap.clear();
            
            removeEventListener(Events.ENTER_FRAME, tick);
        }

        // 添加子弹
        public void addBullet(UnityEngine.GameObject go)
        {
            if (go == null)
            {
                return;
            }

            Debug.Log("BulletCombineManager addBullet go:" + go.name);
            
            // Adding the same object twice is a no-op, so one bullet never contributes two sets of
            // submeshes.
            if (containsBullet(go))
            {
                return;
            }

            UnityEngine.MeshFilter meshFilter = go.GetComponent<UnityEngine.MeshFilter>();
            if (meshFilter == null)
            {
                Debug.Log("MeshFilter is null, name:" + go.name);
                return;
            }
            UnityEngine.MeshRenderer render = meshFilter.GetComponent<UnityEngine.MeshRenderer>();
            if (render == null)
            {
                Debug.Log("MeshRenderer is null, name:" + go.name);
                return;
            }
            // 多材质，要同材质的才可以合并
            if (meshFilter.sharedMesh.subMeshCount != render.sharedMaterials.Length)
            {
                Debug.Log("subMeshCount not equals sharedMaterials, name:" + meshFilter.name);
                return;
            }
            // 不显示原模型
            render.enabled = false;

            BulletCombineBean info = new BulletCombineBean();
            info.go = go;
            info.meshFilter = meshFilter;
            info.render = render;
            _bulletBeanList.Add(info);

            _needRefresh = true;                
            // Running tick right away updates the merged mesh in the same frame instead of waiting
            // for the next ENTER_FRAME.
            tick(null);
        }

        // 移取子弹
        public void removeBullet(UnityEngine.GameObject go)
        {
            if (go == null)
            {
                return;
            }

            Debug.Log("BulletCombineManager removeBullet go:" + go.name);

            BulletCombineBean info = null;
            for (int i = 0; i < _bulletBeanList.Count; ++i)
            {
                info = _bulletBeanList[i];
                if (info == null)
                {
                    continue;
                }
                if (info.go == go)
                {
                    // The original renderer is switched back on because the merged mesh will no
                    // longer contain this bullet; breaking right after Remove keeps the loop from
                    // reading past the shortened list.
                    info.render.enabled = true;
                    _bulletBeanList.Remove(info);
                    break;
                }
            }

            _needRefresh = true;
            tick(null);
        }

        /// <summary>
        /// Linear scan by reference over the registered bullets, skipping null entries, so its cost
        /// grows with the number of bullets.
        /// </summary>
        public bool containsBullet(UnityEngine.GameObject go)
        {
            if (go == null)
            {
                return false;
            }

            BulletCombineBean info = null;
            for (int i = 0; i < _bulletBeanList.Count; ++i)
            {
                info = _bulletBeanList[i];
                if (info == null)
                {
                    continue;
                }
                if (info.go == go)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the merged mesh of every material each call, because bullet transforms change
        /// every frame. Hiding of unused merged objects happens only when _needRefresh is set.
        /// </summary>
        private void tick(Events evt)
        {
            List<UnityEngine.CombineInstance> combineList = null;
            UnityEngine.Material mat = null;
            UnityEngine.Material[] mats = new UnityEngine.Material[1];
         
            UnityEngine.MeshFilter meshFilter = null;
            UnityEngine.MeshRenderer render = null;
            UnityEngine.CombineInstance combine;

            BulletCombineBean info = null;
            UnityEngine.GameObject go = null;

            // regroup captures the flag before it is cleared, so one add or remove causes exactly
            // one hide pass.
            bool regroup = _needRefresh;
            {
                _needRefresh = false;

                // Both maps are emptied on every call, so a material no longer used by any bullet
                // leaves no key and its merged object is not visited by the loop further down.
                _matMap.clear();
                _matNameMap.clear();

                for (int i = 0; i < _bulletBeanList.Count; ++i)
                {
                    info = _bulletBeanList[i];
                    if (info == null)
                    {
                        continue;
                    }

                    meshFilter = info.meshFilter;
                    render = info.render;

                    // One CombineInstance per submesh, carrying the bullet's current world matrix;
                    // for example two bullets whose two submeshes use materials A and B give
                    // _matMap an entry A with 2 instances and an entry B with 2 instances.
                    for (int j = 0; j < meshFilter.sharedMesh.subMeshCount; ++j)
                    {
                        combine = new UnityEngine.CombineInstance();
                        combine.transform = meshFilter.transform.localToWorldMatrix;
                        
                        combine.subMeshIndex = j;
                        combine.mesh = meshFilter.sharedMesh;
                        
                        mat = render.sharedMaterials[j];
                        // Grouping is by material name, so two distinct materials that share a
                        // name are merged and drawn with whichever of them was met first.
                        combineList = (List<UnityEngine.CombineInstance>)_matMap.get(mat.name);
                        if (combineList == null)
                        {
                            combineList = new List<UnityEngine.CombineInstance>();
                            _matMap.put(mat.name, combineList);
                            _matNameMap.put(mat.name, mat);
                        }
                        combineList.Add(combine);
                    }
                }

                // Hides every merged object; the loop below reactivates only those whose material
                // key was rebuilt above, which leaves objects for materials no bullet uses any
                // more hidden.
                if (regroup)
                for (int i = 0; i < _matGoList.Count; ++i)
                {
                    go = _matGoList[i];
                    if (go == null)
                    {
                        continue;
                    }
                    if (go.activeSelf == true)
                    {
                        go.SetActive(false);
                    }
                }
            }

            // The lists are rebuilt every call, so their CombineInstance transforms are read
            // from the bullets' current positions.
            ArrayList keyList = _matMap.getKeyList();

            for (int i = 0; i < keyList.Count; ++i)
            {
                string k = (string)keyList[i];
                if (k == null)
                {
                    continue;
                }
                combineList = (List<UnityEngine.CombineInstance>)_matMap.get(k);
                if (combineList == null)
                {
                    continue;
                }
                mat = (UnityEngine.Material)_matNameMap.get(k);
                if (mat == null)
                {
                    continue;
                }
                mats[0] = mat;

                // A merged object is created once per material name and reused on later ticks, so
                // its mesh is cleared and refilled rather than allocated each frame.
                go = (UnityEngine.GameObject) _matGoMap.get(mat.name);
                if (go == null)
                {
                    go = new UnityEngine.GameObject();
                    go.transform.parent = _container.transform;
                    // Kept at the origin with no rotation because the combined vertices are
                    // already in world space from each bullet's localToWorldMatrix, and any offset
                    // here would shift every bullet.
                    go.transform.position = Vector3.zero;
                    go.transform.rotation = Quaternion.Euler(Vector3.zero);
                    go.name = "Material-" + mat.name;
                    
                    meshFilter = go.AddComponent<UnityEngine.MeshFilter>();
                    meshFilter.mesh = new UnityEngine.Mesh();

                    render = go.AddComponent<UnityEngine.MeshRenderer>();
                    render.castShadows = false;
                    render.receiveShadows = false;
                    render.materials = mats;
                    _matGoMap.put(mat.name, go);
                    _matGoList.Add(go);
                }
                
                meshFilter = go.GetComponent<UnityEngine.MeshFilter>();
                render = go.GetComponent<UnityEngine.MeshRenderer>();

                if (combineList.Count == 0)
                {
                    meshFilter.mesh.Clear();
                    go.SetActive(false);

                    Debug.Log("combine list zero");
                }
                else
                {
                    if (go.activeSelf == false)
                    {
                        go.SetActive(true);
                    }

                    meshFilter.mesh.Clear();
                    // CombineMeshes called with only the array merges all instances into a single
                    // submesh, which matches the one-material array given to this renderer.
                    meshFilter.mesh.CombineMeshes(combineList.ToArray());
                }
            }
        }
    }

    public class BulletCombineBean
    {
        public UnityEngine.GameObject go;
        public UnityEngine.MeshFilter meshFilter;
        public UnityEngine.MeshRenderer render;

        public BulletCombineBean()
        {
            
        }
    }
}
