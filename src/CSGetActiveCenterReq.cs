/*
 * Requests the activity-center list for the given action type.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 请求活动中心。
    /// </summary>
    [ProtoContract]
    public class CSGetActiveCenterReq
    {
        [ProtoMember(1)] public int action_type;
    }
}
