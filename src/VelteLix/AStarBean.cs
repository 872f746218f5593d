using UnityEngine;

using Pathfinding;

namespace VelteLix
{
    /// <summary>
    /// AStar bean
    /// </summary>
    public class AStarBean
    {
        /// <summary>
        /// GameObject
        /// </summary>
        public GameObject go;

        /// <summary>
        /// box
        /// </summary>
        public BoxCollider box;

        /// <summary>
        /// 完成回调
        /// </summary>
        public Dispatcher.Method completeMethod;
    }
}
