/*
 * Server reply on gun-king enrolment: return code, whether and how the player enrolled, enrolment
 * count, wins and the last reward.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 枪王争霸报名情况和上次参赛奖励。
    /// </summary>
    [ProtoContract]
    public class CSDoubletapQueryRes
    {
        [ProtoMember(1)] public int RetCode;
        [ProtoMember(2)] public bool is_enrol;
        [ProtoMember(3)] public int enrol_num;
        [ProtoMember(4)] public int enrol_way;
        [ProtoMember(5)] public int win_num;
        [ProtoMember(6)] public DoubletapReward reward;
    }
}
