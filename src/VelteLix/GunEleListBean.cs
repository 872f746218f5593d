/*
 * Protobuf-net contract for one elemental weapon entry: level, count and type, tags 1 to 3.
 */
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 元素武器列表
    /// </summary>
    [ProtoContract]
    public class GunEleListBean
    {
        [ProtoMember(1)]
        public int gunEleLevel;
        [ProtoMember(2)]
        public int gunEleCount;
        [ProtoMember(3)]
        public string gunEleType;
    }
}
