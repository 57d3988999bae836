/*
 * Gun-king reward: gold and diamond amounts plus a list of drop ids, which is empty when none are
 * sent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 枪王争霸奖励：金币、钻石和掉落ID。
    /// </summary>
    [ProtoContract]
    public class DoubletapReward
    {
        [ProtoMember(1)] public int gold_num;
        [ProtoMember(2)] public int diamond_num;
        [ProtoMember(3)] public List<int> drop_id_list { get; } = new List<int>();
    }
}
