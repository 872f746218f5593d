using UnityEngine;
using System.Collections;

namespace VelteLix
{
    /// <summary>
    /// 关卡波次bean
    /// </summary>
    public class BarrierWaveBean
    {
        /// <summary>
        /// 延迟出场
        /// </summary>
        public float delay;

        /// <summary>
        /// 出场组
        /// </summary>
        public ArrayList groupList = new ArrayList();

        /// <summary>
        /// delay comes before this wave appears; groupList holds the groups that spawn in it.
        /// </summary>
        public BarrierWaveBean()
        {

        }
    }
}
