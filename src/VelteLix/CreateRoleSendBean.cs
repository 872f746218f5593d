using System;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 创建角色
    /// </summary>
    [ProtoContract]
    public class CreateRoleSendBean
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
        /// uid
        /// </summary>
        [ProtoMember(3)]
        public String uid = string.Empty;

        /// <summary>
        /// 密码
        /// </summary>
        [ProtoMember(4)]
        public String password = string.Empty;

        /// <summary>
        /// 角色选择
        /// </summary>
        [ProtoMember(5)]
        public String roleKind;

        /// <summary>
        /// 角色名称
        /// </summary>
        [ProtoMember(6)]
        public String nickName;
	}
}
