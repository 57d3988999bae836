/*
 * Protobuf contract for one jackpot grid cell. Fields 2 to 4 give the normal reward, and fields 6
 * to 8 give the substitute used when that reward is already owned.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 奖池的一格：grid_id从1起，norner角标，repeated_*为已拥有时的替代奖励。
    /// </summary>
    [ProtoContract]
    public class JackpotGoodsInfo
    {
        [ProtoMember(1)] public int grid_id;
        [ProtoMember(2)] public int goods_type;
        [ProtoMember(3)] public int goods_id;
        [ProtoMember(4)] public int goods_num;
        [ProtoMember(5)] public int norner;
        [ProtoMember(6)] public int repeated_type;
        [ProtoMember(7)] public int repeated_id;
        [ProtoMember(8)] public int repeated_num;
    }
}
