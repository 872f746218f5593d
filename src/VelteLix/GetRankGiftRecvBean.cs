using System;
using ProtoBuf;


namespace VelteLix
{
    /// <summary>
    /// 领取排行榜奖励
    /// </summary>
    [ProtoContract]
    public class GetRankGiftRecvBean : OrderBeanInterface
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
        /// 是否已经领取奖励   true:已经领取   false:未领取
        /// </summary>
        [ProtoMember(4)]
        public String isGetGift;

        /// <summary>
        /// 宝石数量
        /// </summary>
        [ProtoMember(5)]
        public int diamondCount;
    }
}
