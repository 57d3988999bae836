/*
 * Draw request naming the activity type and id and how many draws to make.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 抽奖。
    /// </summary>
    [ProtoContract]
    public class CSDrawReq
    {
        [ProtoMember(1)] public int active_type;
        [ProtoMember(2)] public int active_id;
        [ProtoMember(3)] public int draw_times;
    }
}
