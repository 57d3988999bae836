/*
 * Asks for one rank board, by type and id, from position start to position end.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 查询排行榜第start到end名。
    /// </summary>
    [ProtoContract]
    public class CSQueryRankReq
    {
        [ProtoMember(1)] public int rank_type;
        [ProtoMember(2)] public int rank_id;
        [ProtoMember(3)] public int start;
        [ProtoMember(4)] public int end;
    }
}
