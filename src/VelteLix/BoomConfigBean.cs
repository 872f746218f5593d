using System.Collections.Generic;

namespace VelteLix
{
    /// <summary>
    /// The three lists hold the upper, middle and lower layers, each a list of PlayBoomBean.
    /// </summary>
    public class BoomConfigBean
    {
        /// <summary>
        /// 上层
        /// </summary>
        public List<PlayBoomBean> top = new List<PlayBoomBean>();

        /// <summary>
        /// 中层
        /// </summary>
        public List<PlayBoomBean> middle = new List<PlayBoomBean>();

        /// <summary>
        /// 下层
        /// </summary>
        public List<PlayBoomBean> bottom = new List<PlayBoomBean>();
    }
}
