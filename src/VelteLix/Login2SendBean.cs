using System;
using ProtoBuf;

namespace VelteLix
{
	/// <summary>
	/// Tag order differs from ReConnectSendBean: here uid is 3 and sessionID is 4, so the two
	/// cannot be swapped.
	/// </summary>
	[ProtoContract]
	public class Login2SendBean {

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
        /// uid
        /// </summary>
        [ProtoMember(3)]
        public String uid;

        /// <summary>
        /// 会话ID
        /// </summary>
        [ProtoMember(4)]
        public String sessionID;
	}
}
