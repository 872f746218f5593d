using System;
using System.Collections.Generic;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 排行榜
    /// </summary>
    [ProtoContract]
    public class RankRecvBean : OrderBeanInterface
    {
        /// <summary>
        /// 请求key
        /// </summary>
        [ProtoMember(1)]
        public String cmd;

        /// <summary>
        /// 返回值状态(成功与否)
        /// </summary>
        [ProtoMember(2)]
        public String success;

        /// <summary>
        /// 错误信息
        /// </summary>
        [ProtoMember(3)]
        public String msg;

        /// <summary>
        /// 排行榜
        /// </summary>
        [ProtoMember(4)]
        public List<FightRankBean> fightRankList;
	}
}
