/*
 * Asks for the player's own position on each listed rank type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 查询自己在各排行榜的名次。
    /// </summary>
    [ProtoContract]
    public class CSQueryMyRankReq
    {
        [ProtoMember(1)] public List<int> rank_type { get; } = new List<int>();
    }
}
