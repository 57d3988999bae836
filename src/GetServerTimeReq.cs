using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 请求服务器时间。
    /// </summary>
    [ProtoContract]
    public class GetServerTimeReq
    {
    }
}
