/*
 * Ranking reward reply: a return code and the rewarded goods, empty when the server sends none.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 活动排名奖励。
    /// </summary>
    [ProtoContract]
    public class CSGetActiveRewardRes
    {
        [ProtoMember(1)] public int RetCode;
        [ProtoMember(2)] public List<GoodsInfo> reward_list { get; } = new List<GoodsInfo>();
    }
}
