using System;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 创建uid
    /// </summary>
	[ProtoContract]
    public class CreateUidSendBean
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
        /// 用户名
        /// </summary>
        [ProtoMember(3)]
        public String userName;

        /// <summary>
        /// 密码
        /// </summary>
        [ProtoMember(4)]
        public String password;
	}
}
