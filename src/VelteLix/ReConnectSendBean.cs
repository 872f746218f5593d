using System;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 重登录
    /// </summary>
	[ProtoContract]
	public class ReConnectSendBean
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
        /// 会话ID
        /// </summary>
        [ProtoMember(3)]
        public String sessionID;
	
        /// <summary>
        /// uid
        /// </summary>
        [ProtoMember(4)]
        public String uid;
	}
}
