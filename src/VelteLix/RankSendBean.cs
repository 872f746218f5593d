using System;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 排行榜
    /// </summary>
    [ProtoContract]
    public class RankSendBean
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
	}
}
