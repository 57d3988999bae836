/*
 * Requests the data of one activity type from the server.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 请求某类活动的数据。
    /// </summary>
    [ProtoContract]
    public class CSGetActiveInfoReq
    {
        [ProtoMember(1)] public int active_type;
    }
}
