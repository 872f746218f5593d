using System;
using ProtoBuf;


namespace VelteLix
{
    /// <summary>
    /// 保存昵称
    /// </summary>
    [ProtoContract]
    public class NickNameSaveSendBean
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
        public String id;

        /// <summary>
        /// 昵称
        /// </summary>
        [ProtoMember(4)]
        public String name;
    }
}
