/*
 * Carries a task update through protobuf-net as members 1 to 10. It repeats several TaskBean
 * fields, mostly under different tag numbers, and adds updateTime and getFlag.
 */
namespace VelteLix {
    using UnityEngine;


    [ProtoBuf.ProtoContract]
    public class TaskUpdateBean {
        [ProtoBuf.ProtoMember(1)]
        public int index;
        /// <summary>
        /// updateTime is a long, so it holds 64-bit values.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public long updateTime;
        [ProtoBuf.ProtoMember(3)]
        public string des;
        [ProtoBuf.ProtoMember(4)]
        public string objDes;
        [ProtoBuf.ProtoMember(5)]
        public int gainGold;
        [ProtoBuf.ProtoMember(6)]
        public int gainExp;
        [ProtoBuf.ProtoMember(7)]
        public int gainItem;
        [ProtoBuf.ProtoMember(8)]
        public string gainItemUrl;

        [ProtoBuf.ProtoMember(9)]
        public int getFlag;
        [ProtoBuf.ProtoMember(10)]
        public int actionCount;

    }
}
