using System;
using ProtoBuf;


namespace VelteLix
{
    /// <summary>
    /// 领取排行榜奖励
    /// </summary>
    [ProtoContract]
    public class GetRankGiftSendBean
    {
        /// <summary>
        /// 请求key
        /// </summary>
        [ProtoMember(1)]
        public String cmd;

        /// <summary>
        /// 消息ID
        /// </summary>
        [ProtoMember(2)]
        public String msgid;

        /// <summary>
        /// 设备ID
        /// </summary>
        [ProtoMember(3)]
        public String deviceID;
    }
}
