using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 关卡路线结点bean
    /// </summary>
    public class BarrierPathNodeBean
    {
        /// <summary>
        /// 子节点列表(根据路线数量定义)
        /// </summary>
        public UnityEngine.Vector3[] pathChild = new UnityEngine.Vector3[3];
    }
}
