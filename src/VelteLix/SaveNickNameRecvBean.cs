using System;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 保存昵称
    /// </summary>
    [ProtoContract]
    public class SaveNickNameRecvBean : OrderBeanInterface
    {
        /// <summary>
        /// 请求key
        /// </summary>
        [ProtoMember(1)]
        public String cmd;

        /// <summary>
        /// 请求结果
        /// </summary>
        [ProtoMember(2)]
        public String success;

        /// <summary>
        /// 错误信息
        /// </summary>
        [ProtoMember(3)]
        public String error;

        /// <summary>
        /// Tags 4 and 5 must match what the server sends for the saved id and nickname, or these
        /// fields stay null.
        /// </summary>
        [ProtoMember(4)]
        public String id;

        [ProtoMember(5)]
        public String nickName;
    }
}
