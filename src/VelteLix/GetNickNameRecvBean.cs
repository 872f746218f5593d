using System;
using ProtoBuf;


namespace VelteLix
{
    /// <summary>
    /// 获取昵称
    /// </summary>
	[ProtoContract]
	public class GetNickNameRecvBean : OrderBeanInterface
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
        /// 昵称
        /// </summary>
        [ProtoMember(4)]
        public String nickName;

	}
}
