/*
 * Protobuf contract for one reward item, carrying its type, id and count in fields 1 to 3.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 奖励物品。
    /// </summary>
    [ProtoContract]
    public class GoodsInfo
    {
        [ProtoMember(1)] public int goods_type;
        [ProtoMember(2)] public int goods_id;
        [ProtoMember(3)] public int goods_num;
    }
}
