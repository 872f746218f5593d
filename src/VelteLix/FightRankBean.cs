/*
 * Protobuf-net contract for one ranking entry: a fighting value plus the player's uid and
 * nickname, tags 1 to 3.
 */
using System;
using ProtoBuf;

namespace VelteLix
{
    /// <summary>
    /// 排行榜
    /// </summary>
    [ProtoContract]
    public class FightRankBean
    {
        [ProtoMember(1)]
        public Int32 fighting;

        [ProtoMember(2)]
        public String uid;

        [ProtoMember(3)]
        public String nickName;

    }
}
