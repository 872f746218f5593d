using System;
using ProtoBuf;


namespace VelteLix
{
    /// <summary>
    /// 微博授权
    /// </summary>
    [ProtoContract]
    public class WeiBoAuthorizeRecvBean
    {
        /// <summary>
        /// 请求key
        /// </summary>
        [ProtoMember(1)]
        public String cmd;

        /// <summary>
        /// 状态
        /// </summary>
        [ProtoMember(3)]
        public String state;

        /// <summary>
        /// 消息ID
        /// </summary>
        [ProtoMember(2)]
        public String msgid;
    }
}
