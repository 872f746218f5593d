/*
 * Carries a gun part's name, type, level, experience and property values through protobuf-net.
 * Each field is identified on the wire by its ProtoMember number, not its name, so renumbering a
 * member breaks data encoded earlier.
 */
namespace VelteLix {
    using UnityEngine;

    [ProtoBuf.ProtoContract]
    public class GunPartsBean {
        [ProtoBuf.ProtoMember(1)]
        public string gunPartName;
        [ProtoBuf.ProtoMember(2)]
        public int gunPartType;
        [ProtoBuf.ProtoMember(3)]
        public int gunPartLevel;
        [ProtoBuf.ProtoMember(4)]
        public int currentExp;
        [ProtoBuf.ProtoMember(5)]
        public int nextExp;
        [ProtoBuf.ProtoMember(6)]
        public int currentPro;
        [ProtoBuf.ProtoMember(7)]
        public string effect;
        [ProtoBuf.ProtoMember(8)]
        public string nextLevelPro;
    }
}
