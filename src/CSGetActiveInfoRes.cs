/*
 * Reply for one activity type: return code, type, state, and the draw and PVP-rank blocks, either
 * of which stays null when not sent.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 活动数据（state为2进行中）。
    /// </summary>
    [ProtoContract]
    public class CSGetActiveInfoRes
    {
        [ProtoMember(1)] public int RetCode;
        [ProtoMember(2)] public int active_type;
        [ProtoMember(3)] public int state;
        [ProtoMember(4)] public DrawInfo draw_info;
        [ProtoMember(5)] public PvpRankActiveInfo pvp_rank_info;
    }
}
