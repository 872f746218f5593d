using System;
using ProtoBuf;
using CodeStage.AntiCheat.ObscuredTypes;

namespace VelteLix
{
    /// <summary>
    /// 上传分数
    /// </summary>
    [ProtoContract]
    public class UploadScoreSendBean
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
        /// 积分
        /// </summary>
        [ProtoMember(3)]
        public ObscuredInt score;

        /// <summary>
        /// 昵称
        /// </summary>
        [ProtoMember(4)]
        public String name;

        /// <summary>
        /// 设备ID
        /// </summary>
        [ProtoMember(5)]
        public String deviceId;
    }
}
