/*
 * Protobuf message for one leaderboard row: rank, player name and score.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 排行榜的一行。
    /// </summary>
    [ProtoContract]
    public class RankInfo
    {
        [ProtoMember(1)] public int rank;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public int score;
    }
}
