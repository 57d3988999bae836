/*
 * Draw activity data: the activity id and its jackpot entries, collected into a get-only list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 抽奖活动：活动ID和奖池。
    /// </summary>
    [ProtoContract]
    public class DrawInfo
    {
        [ProtoMember(1)] public int active_id;
        [ProtoMember(2)] public List<JackpotGoodsInfo> jockpots_list { get; } = new List<JackpotGoodsInfo>();
    }
}
