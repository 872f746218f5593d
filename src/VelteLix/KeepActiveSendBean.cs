using System;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 保持活跃
    /// </summary>
    [ProtoContract]
    public class KeepActiveSendBean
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
