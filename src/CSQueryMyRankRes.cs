/*
 * Own-rank reply: a return code and a list of rank entries, filled into a get-only list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 自己在各排行榜的名次。
    /// </summary>
    [ProtoContract]
    public class CSQueryMyRankRes
    {
        [ProtoMember(1)] public int RetCode;
        [ProtoMember(2)] public List<MyRankInfo> my_rank_info { get; } = new List<MyRankInfo>();
    }
}
