/*
 * Wraps the active A* Pathfinding grid graph for the current scene. loadSceneWalkable deserializes
 * the scene's graph and derives the grid origin (_rootPos), the row count and
 * GameConstants.cellWidth. Every cell-index method then maps cell (x, y) to the world position
 * rootPos + index * cellWidth, so loadSceneWalkable must run before those methods. Walkability
 * reads and writes act on the graph node nearest a position. The findPath variants store a
 * callback, a destination and a caller object under the path's pathID in three maps;
 * OnPathComplete removes those entries and passes the callback an Events with the point list or an
 * error.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;

namespace VelteLix
{
    /// <summary>
    /// AStar模块
    /// </summary>
    public class AStarManager : EventDispatcher
    {
        //游戏场景所包含的格子数
        int _rows;

        //位置偏移
        Vector3 _rootPos = Vector3.zero;

        //show line
        bool _showLine = false;

        //上一次渲染的线路
        List<GameObject> _lastRender = new List<GameObject>();

        /// <summary>
        /// Per-request state keyed by pathID: the callback, the requested destination and the
        /// caller's object. Entries are put when a search starts and removed in OnPathComplete;
        /// loadSceneWalkable clears all three.
        /// </summary>
        private HashMap _pathMap = new HashMap();
        private HashMap _pathDestPositionMap = new HashMap();
        private HashMap _pathObjectMap = new HashMap();

        /// <summary>
        /// Single shared instance, created on first access through this getter.
        /// </summary>
        public static AStarManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AStarManager();
                }
                return _instance;
            }
        }
        private static AStarManager _instance = null;

        public AStarManager()
        {
            init();
        }

        private void init()
        {

        }

        private HashMap _oldWalkableMap = new HashMap();

        /// <summary>
        /// Loads the per-scene graph bytes from the walkable config folder. Missing or empty data
        /// returns before anything is cleared. Otherwise the pending-path maps are cleared first,
        /// so callbacks of searches still running are dropped, and only then is AstarPath.active
        /// checked.
        /// </summary>
        public void loadSceneWalkable(string sceneName)
        {
            TextAsset asset = (TextAsset)SceneTools.LoadResources("config/scene/walkable/" + sceneName);
            if (asset == null || asset.bytes == null || asset.bytes.Length <= 0)
            {
                Debug.Log("data is null : " + sceneName);
                return;
            }

            _oldWalkableMap.clear();
            _pathMap.clear();
            _pathDestPositionMap.clear();
            _pathObjectMap.clear();

            if (AstarPath.active == null || AstarPath.active.astarData == null)
            {
                Debug.Log("AstarPath.active is null");
                return;
            }

            // UpdateShortcuts refreshes graph references such as gridGraph after deserializing,
            // and the lines below read gridGraph.
            AstarPath.active.astarData.DeserializeGraphs(asset.bytes);
            AstarPath.active.astarData.UpdateShortcuts();

            AstarPath.active.logPathResults = PathLog.None;

            Vector3 center = AstarPath.active.astarData.gridGraph.center;
            int width = AstarPath.active.astarData.gridGraph.width;
            int depth = AstarPath.active.astarData.gridGraph.depth;
            float cellWidth = AstarPath.active.astarData.gridGraph.nodeSize;

            // Only the grid width is kept as the row count; findSpace uses it as the bound on both
            // axes.
            _rows = width;
            // The origin is the grid's lower-left corner: with center.x 0, width 100 and nodeSize
            // 0.5, rootPos.x = 0 - 100 * 0.5 / 2 = -25.
            _rootPos.x = center.x - (width * cellWidth / 2);
            _rootPos.z = center.z - (depth * cellWidth / 2);
            GameConstants.cellWidth = cellWidth;

            // The walkable rect spans the whole grid in world XZ. For width 100, depth 60 and cell
            // 0.5 it is 50 by 30, and bigSceneWidth takes the larger side, 50.
            Rect rect;
            rect = new Rect();
            rect.x = _rootPos.x;
            rect.y = _rootPos.z;
            rect.width = width * cellWidth;
            rect.height = depth * cellWidth;
            GameData.sceneWalkableRange = rect;
            GameConstants.bigSceneWidth = rect.width > rect.height ? rect.width : rect.height;

            Debug.Log("Load scene astar data : " + sceneName + " RootPosition:" + _rootPos
                + " CellWidth:" + GameConstants.cellWidth +
                " sceneWalkableRange:" + GameData.sceneWalkableRange);
        }
        /// <summary>
        /// Asks the active graph to recompute nodes inside the box centred on pos with the given
        /// size; does nothing without an active AstarPath.
        /// </summary>
        public void updateGraphs(Vector3 pos, Vector3 size)
        {
            if (AstarPath.active == null)
            {
                return;
            }
            Bounds bounds = new Bounds(pos, size);
            AstarPath.active.UpdateGraphs(bounds);
        }
        public bool isWalkable(Vector3 pos)
        {
            if (AstarPath.active == null)
            {
                return false;
            }
            // Answers for the graph node nearest to pos rather than for the exact point.
            GraphNode node = AstarPath.active.GetNearest(pos).node;
            return node.Walkable;
        }
        public bool isWalkable(int x, int y)
        {
            // Cell indices map to the cell's corner, not its centre: with rootPos.x -25 and
            // cellWidth 0.5, x = 4 gives world x -23. The node nearest that corner decides the
            // answer.
            Vector3 pos = Vector3.zero;
            pos.x = _rootPos.x + (x * GameConstants.cellWidth);
            pos.z = _rootPos.z + (y * GameConstants.cellWidth);
            return isWalkable(pos);
        }
        public void setWalkable(int x, int y, bool walkable)
        {
            // Uses the same cell-to-world mapping as isWalkable(x, y), so both read and write the
            // same node.
            Vector3 pos = Vector3.zero;
            pos.x = _rootPos.x + (x * GameConstants.cellWidth);
            pos.z = _rootPos.z + (y * GameConstants.cellWidth);
            setWalkable(pos, walkable);
        }
        public Vector3 rootPos
        {
            get
            {
                return _rootPos;
            }
        }
        public void setWalkable(Vector3 pos, bool walkable)
        {
            if (AstarPath.active == null)
            {
                Debug.Log("AstarPath.active is null");
                return;
            }
            // Changes the nearest node's flag directly in the graph; later searches and isWalkable
            // calls see the new value.
            GraphNode node = AstarPath.active.GetNearest(pos).node;
            node.Walkable = walkable;
        }
        public Vector3 getNearest(Vector3 pos)
        {
            if (AstarPath.active == null)
            {
                Debug.Log("AstarPath.active is null");
                return pos;
            }
            // Snaps pos to the nearest node's centre, converting the node's integer position to a
            // Vector3. Without an active AstarPath the input is returned unchanged.
            GraphNode node = AstarPath.active.GetNearest(pos).node;
            return (Vector3)node.position;
        }
        public GraphNode getNearestNode(Vector3 pos)
        {
            if (AstarPath.active == null)
            {
                Debug.Log("AstarPath.active is null");
                return null;
            }
            // Returns null when no AstarPath is active.
            GraphNode node = AstarPath.active.GetNearest(pos).node;
            return node;
        }

        /// <summary>
        /// 可否可行走 到目标点
        /// </summary>
        public bool canWalkToTarget(Vector3 srcPos, Vector3 destPos)
        {
            // Uses Unity's NavMesh rather than the A* graph, with area mask 1. Returns true only
            // for a complete path that has at least one corner.
            NavMeshPath path = new NavMeshPath();
            NavMesh.CalculatePath(srcPos, destPos, 1, path);
            if (path.status == NavMeshPathStatus.PathComplete && path.corners != null && path.corners.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取射线走到能到达的地方(无阻挡上的点)
        /// </summary>
        public Vector3 getRayWalkPoint(Vector3 srcPoint, Vector3 destPoint)
        {
            // Walks from srcPoint toward destPoint in steps of cellWidth and returns the last
            // sample before the first blocked sample that follows a walkable one. Samples stop
            // short of destPoint, so the destination itself is never returned. With cellWidth 0.5
            // and an XZ distance of 2, samples are taken at 0.5, 1.0 and 1.5; a block at 1.0
            // returns the 0.5 point. A distance under one cell returns srcPoint.
            Vector3 pos = srcPoint;
            Vector3 v3;
            bool isOldWalk;
            float distance = MathUtil.distanceXZ(srcPoint, destPoint);
            isOldWalk = false;

            // If the start is blocked, blocked samples are stepped through until a walkable one is
            // met, so the result can move out of a blocked start area.
            if(isWalkable(srcPoint))
            {
                isOldWalk = true;
            }
            // The step length counts along the 3D ray while distance is measured on XZ. Callers
            // that flatten y first, as findPath does, get exact cellWidth steps on the ground.
            Ray ray = new Ray(srcPoint, destPoint - srcPoint);
            float len = GameConstants.cellWidth;
            while (len < distance)
            {
                v3 = ray.GetPoint(len);
                if (!isWalkable(v3))
                {
                    if (isOldWalk)//上一个位置为可走 发生阻挡 找到
                    {
                        break;
                    }
                }
                else
                {
                    isOldWalk = true;
                }
                pos = v3;
                len += GameConstants.cellWidth;
            }
            if (distance < GameConstants.cellWidth && isWalkable(destPoint))
                return pos;
            return pos;
        }

        /// <summary>
        /// 找出周围能站人的坐标
        /// </summary>
        public Vector3 findSpace(Vector3 worldPos, Vector3 fromPos)
        {
            // Searches with no excluded cells.
            Vector3 v3 = Vector3.zero;
            v3.x = worldPos.x;
            v3.y = worldPos.y;
            v3.z = worldPos.z;
            worldPos = v3;
            return findSpace(worldPos, null, fromPos);
        }

        /// <summary>
        /// 找出周围能站人的坐标
        /// </summary>
        public Vector3 findSpace(Vector3 worldPos, float rangeWidth, Vector3 fromPos)
        {
            Vector3 v3 = Vector3.zero;
            v3.x = worldPos.x;
            v3.y = worldPos.y;
            v3.z = worldPos.z;
            worldPos = v3;

            // Builds grid-relative sample points every cellWidth across a square of half-size
            // rangeWidth around worldPos, so every cell in that square is excluded and any result
            // lies outside it. Example: relative position (10, 10), rangeWidth 1 and cellWidth 0.5
            // give x and z from 9 to 11, which is 25 points covering cells 18 to 22 on each axis.
            float RX = worldPos.x - _rootPos.x - rangeWidth;
            float RY = worldPos.z - _rootPos.z - rangeWidth;
            float CX = worldPos.x - _rootPos.x + rangeWidth;
            float CY = worldPos.z - _rootPos.z + rangeWidth;
            List<Vector3> v3List = new List<Vector3>();
            for (float i = RX; i <= CX; i += GameConstants.cellWidth)
            {
                for (float j = RY; j <= CY; j += GameConstants.cellWidth)
                {
                    v3List.Add(new Vector3(i, 0, j));
                }
            }
            return findSpace(worldPos, v3List.ToArray(), fromPos);
        }

        /// <summary>
        /// 找出周围能站人的坐标
        /// </summary>
        public Vector3 findSpace(Vector3 worldPos, Vector3[] exceptArray, Vector3 fromPos)
        {
            // Spiral search around worldPos for a walkable cell. exceptArray holds positions
            // relative to rootPos, and each one becomes a cell key "i-j". Returns (-1, -1, -1)
            // when no cell is found; on success only x and z are set, and y stays -1.
            Vector3 v3 = Vector3.zero;
            v3.x = worldPos.x;
            v3.y = worldPos.y;
            v3.z = worldPos.z;
            worldPos = v3;

            int fx, fy;
            int x, y;
            int w = 6;
            int count, offset, tmpi, tmpj, minj, maxj, mini, maxi, maxCount;

            HashMap exceptMap = null;
            List<Vector2> cellList = null;

            // The search stops after two candidate cells, and one of them is picked at random at
            // the end.
            maxCount = 2;
            cellList = new List<Vector2>();

            Vector3 resultV3 = Vector3.one;
            resultV3.x = resultV3.y = resultV3.z = -1;
            //查找坐标
            worldPos.x -= _rootPos.x;
            worldPos.z -= _rootPos.z;
            exceptMap = new HashMap();
            if (exceptArray != null)
            {
                for (int k = 0; k < exceptArray.Length; k++)
                {
                    tmpi = (int)(exceptArray[k].x / GameConstants.cellWidth);
                    tmpj = (int)(exceptArray[k].z / GameConstants.cellWidth);
                    exceptMap.put(tmpi + "-" + tmpj, "Y");
                }
            }

            // The ring count is the largest distance from the start cell to a grid edge, capped at
            // w = 6, so at most six rings (offsets 0 to 5) are scanned. Example: fx 3, fy 50 and
            // _rows 100 give max(3, 97, 50, 50) = 97, which is capped to 6.
            fx = (int)(worldPos.x / GameConstants.cellWidth);
            fy = (int)(worldPos.z / GameConstants.cellWidth);
            count = fx;
            count = (count < (_rows - fx)) ? (_rows - fx) : count;
            count = (count < fy) ? fy : count;
            count = (count < (_rows - fy)) ? (_rows - fy) : count;
            count = (count > w) ? w : count;
            offset = 0;
            x = y = -1;
            maxi = maxj = mini = minj = 0;
            // Each ring is the square border at distance offset. Each of its four sides adds at
            // most its first walkable, non-excluded cell. The scan order is bottom row left to
            // right, right column upward, top row right to left, then left column downward, with
            // the corners covered by the rows.
            for (int i = 0; i < count; i++)
            {
                // At offset 0 the bottom and top rows are both just the start cell, so a walkable
                // start cell is added twice, reaches maxCount and becomes the result.
                minj = fy - offset;
                maxj = fy + offset;
                mini = fx - offset;
                maxi = fx + offset;

                //横下 x变 y不
                for (int m = mini; m <= maxi; m++)
                {
                    if (isWalkable(m, minj) && !exceptMap.contains(m + "-" + minj))
                    {
                        x = m;
                        y = minj;
                        cellList.Add(new Vector2(x, y));
                        break;
                    }
                }
                // Checked after every side, so the scan ends as soon as enough candidates exist,
                // without finishing the ring.
                if (y >= 0 && y >= 0 && cellList.Count >= maxCount)
                {
                    break;
                }

                //纵右 x不 y变
                for (int m = minj + 1; m <= maxj - 1; m++)
                {
                    if (isWalkable(maxi, m) && !exceptMap.contains(maxi + "-" + m))
                    {
                        x = maxi;
                        y = m;
                        cellList.Add(new Vector2(x, y));
                        break;
                    }
                }
                if (y >= 0 && y >= 0 && cellList.Count >= maxCount)
                {
                    break;
                }

                //横上 x变 y不
                for (int m = maxi; m >= mini; m--)
                {
                    if (isWalkable(m, maxj) && !exceptMap.contains(m + "-" + maxj))
                    {
                        x = m;
                        y = maxj;
                        cellList.Add(new Vector2(x, y));
                        break;
                    }
                }
                if (y >= 0 && y >= 0 && cellList.Count >= maxCount)
                {
                    break;
                }

                //纵左 x不 y变
                for (int m = maxj - 1; m >= minj + 1; m--)
                {
                    if (isWalkable(mini, m) && !exceptMap.contains(mini + "-" + m))
                    {
                        x = mini;
                        y = m;
                        cellList.Add(new Vector2(x, y));
                        break;
                    }
                }
                if (y >= 0 && y >= 0 && cellList.Count >= maxCount)
                {
                    break;
                }

                offset++;
            }

            if (cellList.Count == 0)
            {
                return resultV3;
            }

            // MathUtil.random supplies the index of the gathered cell to use.
            Vector2 cellPos = cellList[(int)MathUtil.random(0, cellList.Count)];

            // Outside 2.5D mode the result is the cell centre; in 2.5D it is the cell corner.
            // Example: cell (4, 6), cellWidth 0.5 and rootPos (-25, -25) give (-22.75, -21.75) at
            // the centre and (-23, -22) at the corner.
            if (!GameData.is25D)
            {
                resultV3.x = (cellPos.x + 0.5f) * GameConstants.cellWidth;
                resultV3.z = (cellPos.y + 0.5f) * GameConstants.cellWidth;
            }
            else
            {
                resultV3.x = cellPos.x * GameConstants.cellWidth;
                resultV3.z = cellPos.y * GameConstants.cellWidth;
            }
            resultV3.x += _rootPos.x;
            resultV3.z += _rootPos.z;
            exceptMap.clear();
            exceptMap = null;
            return resultV3;
        }

        /// <summary>
        /// 寻路
        /// </summary>
        public void findPath(Vector3 srcPos, Vector3 destPos, Dispatcher.Method method, bool rayWalk = false, object obj = null)
        {
            // Decides between a straight-line move and an A* search. Physics colliders on
            // walkableLayer crossing the segment mark it blocked. When nothing blocks it,
            // getRayWalkPoint finds how far the line can go on the grid.
            Path path = null;

            // Both ends are flattened to y = 0, so the raycast and the ray stepping below run on
            // the ground plane with a length equal to the XZ distance.
            srcPos.y = destPos.y = 0;

            float distance = MathUtil.distanceXZ(srcPos, destPos);

            UnityEngine.Transform boxTransform = null;

            Vector3 resultPos = srcPos;
            boxTransform = null;

            bool isOldWalk = false;
            bool isBlock = false;

            //检查路线
            Ray ray = new Ray(srcPos, destPos - srcPos);
            RaycastHit hitInfo = new RaycastHit();
            RaycastHit[] hitInfoList = UnityEngine.Physics.RaycastAll(ray, distance);
            {
                int len3;
                len3 = hitInfoList.Length;
                for (int m = 0; m < len3; m++)
                {
                    hitInfo = hitInfoList[m];
                    if (hitInfo.transform == null)
                    {
                        continue;
                    }
                    if (boxTransform == null && hitInfo.transform.gameObject.layer == GameConstants.walkableLayer)
                    {
                        boxTransform = hitInfo.transform;
                        isBlock = true;
                    }
                }
            }

            // isOldWalk ends up equal to !isBlock.
            if (!isOldWalk && !isBlock)
            {
                isOldWalk = true;
            }

            if (isOldWalk)
            {
                resultPos = getRayWalkPoint(srcPos, destPos);
            }

            // This branch needs rayWalk set and a straight-line point that differs from srcPos
            // beyond MathUtil.comparePosition's 0.1 tolerance. A one-point path is then built by
            // hand and passed to OnPathComplete at once, so the callback runs before findPath
            // returns and its list holds only that point. Its entries under the fixed ID 99 are
            // read back by that same call.
            if (isOldWalk && rayWalk && !MathUtil.comparePosition(resultPos, srcPos, 0.1f))
            {
                path = new Pathfinding.ABPath();
                path.error = false;
                path.vectorPath = new List<UnityEngine.Vector3>();
                path.vectorPath.Add(resultPos);
                path.pathID = 99;
                _pathMap.put(path.pathID, method);
                _pathDestPositionMap.put(path.pathID, destPos);
                _pathObjectMap.put(path.pathID, obj);
                OnPathComplete(path);
                Debug.Log("Line walk");
                return;
            }

            // Otherwise a normal A* search runs, and its result arrives through OnPathComplete.
            path = Pathfinding.ABPath.Construct(srcPos, destPos, OnPathComplete);

            if (path == null)
            {
                return;
            }

            AstarPath.StartPath(path);

            // OnPathComplete finds the callback only if these entries are in place when the path
            // returns; otherwise it drops the result.
            _pathMap.put(path.pathID, method);
            _pathDestPositionMap.put(path.pathID, destPos);
            _pathObjectMap.put(path.pathID, obj);
            Debug.Log("Astar walk");
        }

        /// <summary>
        /// 寻路 没有复盖的路线
        /// </summary>
        public void findNoLinePath(Vector3 srcPos, Vector3 destPos, Dispatcher.Method method, object obj = null)
        {
            // Same as findPath's A* branch, without the raycast check or the straight-line
            // shortcut.
            Path path = null;

            srcPos.y = destPos.y = 0;

            path = Pathfinding.ABPath.Construct(srcPos, destPos, OnPathComplete);

            if (path == null)
            {
                return;
            }

            AstarPath.StartPath(path);

            _pathMap.put(path.pathID, method);
            _pathDestPositionMap.put(path.pathID, destPos);
            _pathObjectMap.put(path.pathID, obj);
        }

        /// <summary>
        /// 寻路
        /// </summary>
        public ushort findTerrainPath(Vector3 srcPos, Vector3 destPos, Dispatcher.Method method, object obj = null)
        {
            // Unlike the other variants this keeps the y values. It returns the pathID so the
            // caller can match the request; 0 means no path object was created.
            Path path = null;

            path = Pathfinding.ABPath.Construct(srcPos, destPos, OnPathComplete);

            if (path == null)
            {
                return 0;
            }

            AstarPath.StartPath(path);

            _pathMap.put(path.pathID, method);
            _pathDestPositionMap.put(path.pathID, destPos);
            _pathObjectMap.put(path.pathID, obj);

            return path.pathID;
        }

        /// <summary>
        /// 寻路完成
        /// </summary>
        public void OnPathComplete(Path p)
        {
            if (p == null)
            {
                return;
            }

            Dispatcher.Method method = null;
            // The callback entry decides everything: an unknown or already handled pathID returns
            // here and leaves the path untouched.
            method = (Dispatcher.Method)_pathMap.remove(p.pathID);

            if (method == null)
            {
                return;
            }

            Vector3 destPosition = (Vector3)_pathDestPositionMap.remove(p.pathID);
            object obj = _pathObjectMap.remove(p.pathID);

            // Every callback gets the same three keys: list (null on error), destPosition and obj.
            Events events = new Events();
            if (p.error)
            {
                p.Reset();
                events.type = Events.ERROR;
                events.data.put("list", null);
                events.data.put("destPosition", destPosition);
                events.data.put("obj", obj);
                method(events);
                return;
            }

            // The points are copied so the list given to the callback does not depend on p, which
            // is reset below.
            List<UnityEngine.Vector3> vectorPath = new List<UnityEngine.Vector3>();
            for (int i = 0; i < p.vectorPath.Count; i++)
            {
                vectorPath.Add(p.vectorPath[i]);
            }
            events.type = Events.COMPLETE;
            events.data.put("list", vectorPath);
            events.data.put("destPosition", destPosition);
            events.data.put("obj", obj);
            method(events);

            // Drawn before Reset, while p.vectorPath still holds the points.
            showPathLine(p);
            p.Reset();

        }

        /// <summary>
        /// show path line
        /// </summary>
        private void showPathLine(Path p)
        {
            // Debug drawing, done only when showLine is on. Only the latest path is kept: earlier
            // line objects are destroyed, then a 0.05-wide LineRenderer is drawn through the
            // points, raised 0.1 on y.
            if (!_showLine)
            {
                return;
            }
            float tmpF = 0.05f;
            Vector3 tmpV3 = new Vector3(0, 0.1f, 0);
            for (int i = 0; i < _lastRender.Count; i++)
            {
                UnityEngine.Object.Destroy(_lastRender[i]);
            }
            _lastRender.Clear();

            GameObject lineObject = new GameObject("LineRenderer", new System.Type[] { typeof(LineRenderer) });
            LineRenderer lineRenderer = lineObject.GetComponent<LineRenderer>();
            lineRenderer.SetWidth(tmpF, tmpF);
            lineRenderer.SetVertexCount(p.vectorPath.Count);
            for (int i = 0; i < p.vectorPath.Count; i++)
            {
                lineRenderer.SetPosition(i, p.vectorPath[i] + tmpV3);
            }


            _lastRender.Add(lineObject);
        }

        /// <summary>
        /// Toggles showPathLine for paths completed later; lines already drawn stay until the next
        /// draw.
        /// </summary>
        public bool showLine
        {
            get
            {
                return _showLine;
            }
            set
            {
                _showLine = value;
            }
        }
    }
}
