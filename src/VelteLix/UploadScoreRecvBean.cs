using System;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 排行榜
    /// </summary>
    [ProtoContract]
    public class UploadScoreRecvBean : OrderBeanInterface
    {
        /// <summary>
        /// 请求key
        /// </summary>
        [ProtoMember(1)]
        public String cmd;

        /// <summary>
        /// 返回值状态(成功与否)
        /// </summary>
        [ProtoMember(2)]
        public String success;

        /// <summary>
        /// 错误信息
        /// </summary>
        [ProtoMember(3)]
        public String error;

        /// <summary>
        /// 最高分
        /// </summary>
        [ProtoMember(4)]
        public int highScore;

        /// <summary>
        /// 本次分数
        /// </summary>
        [ProtoMember(5)]
        public int currentScore;

        /// <summary>
        /// 是否刷新最高分
        /// </summary>
        [ProtoMember(6)]
        public String isRecord;
    }
}
