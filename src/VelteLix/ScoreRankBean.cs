/*
 * Carries a device id, a nickname and an int score through protobuf-net as members 1 to 3.
 */
namespace VelteLix {
    using UnityEngine;

    [ProtoBuf.ProtoContract]
    public class ScoreRankBean {
        [ProtoBuf.ProtoMember(1)]
        public string deviceID;
        [ProtoBuf.ProtoMember(2)]
        public string nickName;
        [ProtoBuf.ProtoMember(3)]
        public int score;
    }
}
