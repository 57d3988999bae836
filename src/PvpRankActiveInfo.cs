/*
 * Protobuf message for a rank event: an int end timestamp as field 1 and a list of reward tiers as
 * field 2. RewardInfo carries no fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 排行活动：排名截止时间（unix秒）和排名奖励。
    /// </summary>
    [ProtoContract]
    public class PvpRankActiveInfo
    {
        [ProtoMember(1)] public int end_time_stamp;
        /// <summary>
        /// Get-only and initialized empty, so the list is never null.
        /// </summary>
        [ProtoMember(2)] public List<RewardInfo> reward_info { get; } = new List<RewardInfo>();

        /// <summary>
        /// 一档排名奖励。
        /// </summary>
        [ProtoContract]
        public class RewardInfo
        {
        }
    }
}
