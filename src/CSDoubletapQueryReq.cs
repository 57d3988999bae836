using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 查询枪王争霸报名情况。
    /// </summary>
    [ProtoContract]
    public class CSDoubletapQueryReq
    {
    }
}
