/*
 * Asks to claim the ranking reward of one activity, by type and id.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 领取活动排名奖励。
    /// </summary>
    [ProtoContract]
    public class CSGetActiveRewardReq
    {
        [ProtoMember(1)] public int active_type;
        [ProtoMember(2)] public int active_id;
    }
}
