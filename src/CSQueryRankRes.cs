/*
 * Rank board reply: return code, rank type, the requested slice of entries, and the player's own
 * entry sent separately.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 排行榜：名次列表和自己的名次（未上榜为0）。
    /// </summary>
    [ProtoContract]
    public class CSQueryRankRes
    {
        [ProtoMember(1)] public int RetCode;
        [ProtoMember(2)] public int rank_type;
        [ProtoMember(3)] public List<RankInfo> query_rank_list { get; } = new List<RankInfo>();
        [ProtoMember(4)] public RankInfo my_rank;
    }
}
