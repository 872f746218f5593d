/*
 * Carries gun upgrade grid values through protobuf-net as fifteen numbered members. It matches
 * GunUpGridXMLBean minus gunID and gunName, and it has no init, so fields are set directly.
 */
namespace VelteLix {
    using UnityEngine;

    [ProtoBuf.ProtoContract]
    public class GunUpGridBean {
        /// <summary>
        /// ID starts as an empty string rather than null, and it is the only field given an initial
        /// value.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public string ID = string.Empty;
        [ProtoBuf.ProtoMember(2)]
        public int gunUpGrideType;
        [ProtoBuf.ProtoMember(3)]
        public int gunStart;
        [ProtoBuf.ProtoMember(4)]
        public string gunUpGrideName;
        [ProtoBuf.ProtoMember(5)]
        public string attackName;
        [ProtoBuf.ProtoMember(6)]
        public int attackPropety;
        [ProtoBuf.ProtoMember(7)]
        public string speedName;
        [ProtoBuf.ProtoMember(8)]
        public int speedPropety;
        [ProtoBuf.ProtoMember(9)]
        public string accurateName;
        [ProtoBuf.ProtoMember(10)]
        public int accuratePropety;
        [ProtoBuf.ProtoMember(11)]
        public string volumeName;
        [ProtoBuf.ProtoMember(12)]
        public int volumePropety;
        [ProtoBuf.ProtoMember(13)]
        public string effect;
        [ProtoBuf.ProtoMember(14)]
        public int money;
        /// <summary>
        /// isNope is an int, as in the XML row it mirrors.
        /// </summary>
        [ProtoBuf.ProtoMember(15)]
        public int isNope;
    }
}
