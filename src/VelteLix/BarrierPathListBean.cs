using UnityEngine;
using System.Collections;

namespace VelteLix
{
    /// <summary>
    /// 关卡路线列表bean
    /// </summary>
    public class BarrierPathListBean
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name;

        /// <summary>
        /// id
        /// </summary>
        public int id;

        /// <summary>
        /// 根节点列表
        /// </summary>
        public ArrayList pathList = new ArrayList();

        /// <summary>
        /// 中间路点
        /// </summary>
        public ArrayList middlePathList = new ArrayList();

        /// <summary>
        /// 终点(根据路点数量定义)
        /// </summary>
        public UnityEngine.Vector3[] endPosition = new UnityEngine.Vector3[3];
    }
}
