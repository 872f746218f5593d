using System;
using System.Collections.Generic;
using ProtoBuf;


namespace VelteLix
{
    /// <summary>
    /// 查询排行榜
    /// </summary>
    [ProtoContract]
    public class QueryRankRecvBean : OrderBeanInterface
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
        public String error;

        /// <summary>
        /// 前1-100名排行榜数据
        /// </summary>
        [ProtoMember(4)]
        public List<ScoreRankBean> scoreRankList;

        /// <summary>
        /// 昵称
        /// </summary>
        [ProtoMember(5)]
        public String nickName;

        /// <summary>
        /// 积分
        /// </summary>
        [ProtoMember(6)]
        public int score;

        /// <summary>
        /// 是否提升排名
        /// </summary>
        [ProtoMember(7)]
        public String isRankUp;

        /// <summary>
        /// 名次
        /// </summary>
        [ProtoMember(8)]
        public int rank;

        /// <summary>
        /// 是否已经领取奖励   true:已经领取   false:未领取
        /// </summary>
        [ProtoMember(9)]
        public String isGetGift;

        /// <summary>
        /// 积分榜最后一周的名次
        /// </summary>
        [ProtoMember(10)]
        public int rankLastWeek;
    }
}
