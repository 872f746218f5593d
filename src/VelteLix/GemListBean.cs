/*
 * Protobuf-net contract for one gem entry with eleven fields tagged 1 to 11; the tags, not the
 * names, fix the wire format.
 */
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 宝石列表
    /// </summary>
    [ProtoContract]
    public class GemListBean
    {
        [ProtoMember(1)]
        public string ID;
        [ProtoMember(2)]
        public string gemID;
        [ProtoMember(3)]
        public string baoShi;
        [ProtoMember(4)]
        public int baoShiLevel;
        [ProtoMember(5)]
        public int gemPropety;
        [ProtoMember(6)]
        public int inlayMoney;
        [ProtoMember(7)]
        public string icon;
        [ProtoMember(8)]
        public int isNope;
        [ProtoMember(9)]
        public int count;
        [ProtoMember(10)]
        public string gemInfo;
        [ProtoMember(11)]
        public string proName;

        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor when
        /// deserializing.
        /// </summary>
        public GemListBean()
        {

        }
    }
}
