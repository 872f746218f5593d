/*
 * Carries one task through protobuf-net as members 1 to 17, keyed by number rather than name. It
 * holds the task's index, descriptions, types, objective values, rewards, action data, completion
 * count and flag.
 */
namespace VelteLix{
    using UnityEngine;

    [ProtoBuf.ProtoContract]
    public class TaskBean {
        [ProtoBuf.ProtoMember(1)]
        public int index;
        [ProtoBuf.ProtoMember(2)]
        public string des;
        [ProtoBuf.ProtoMember(3)]
        public string objDes;
        [ProtoBuf.ProtoMember(4)]
        public int mainType;
        [ProtoBuf.ProtoMember(5)]
        public int type;
        [ProtoBuf.ProtoMember(6)]
        public int objValue1;
        [ProtoBuf.ProtoMember(7)]
        public int objValue2;
        [ProtoBuf.ProtoMember(8)]
        public int gainGold;
        [ProtoBuf.ProtoMember(9)]
        public int gainExp;
        /// <summary>
        /// gainItem is an int, with gainItemUrl as a separate string column beside it;
        /// TaskUpdateBean carries both under the same names.
        /// </summary>
        [ProtoBuf.ProtoMember(10)]
        public int gainItem;
        [ProtoBuf.ProtoMember(11)]
        public string gainItemUrl;
        [ProtoBuf.ProtoMember(12)]
        public string action;
        [ProtoBuf.ProtoMember(13)]
        public int actionCount;
        [ProtoBuf.ProtoMember(14)]
        public string actionObject;
        [ProtoBuf.ProtoMember(15)]
        public int completeCount;
        [ProtoBuf.ProtoMember(16)]
        public int flag;
        [ProtoBuf.ProtoMember(17)]
        public string actionDesc;
    }
}
