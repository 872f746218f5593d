using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 关卡组bean
    /// </summary>
    public class BarrierGroupBean
    {
        /// <summary>
        /// 个体名称
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        /// 个体
        /// </summary>
        public string goodsID = string.Empty;

        /// <summary>
        /// 数量
        /// </summary>
        public int count;

        /// <summary>
        /// 出场时间间隔
        /// </summary>
        public float outDelay;

        /// <summary>
        /// count units of goodsID appear in this group, outDelay apart.
        /// </summary>
        public BarrierGroupBean()
        {

        }
    }
}
