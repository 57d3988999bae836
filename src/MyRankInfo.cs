/*
 * Protobuf message with the player's rank type, rank and score on one leaderboard.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 自己在一个排行榜的名次（未上榜为0）。
    /// </summary>
    [ProtoContract]
    public class MyRankInfo
    {
        [ProtoMember(1)] public int rank_type;
        [ProtoMember(2)] public int rank;
        [ProtoMember(3)] public int score;
    }
}
