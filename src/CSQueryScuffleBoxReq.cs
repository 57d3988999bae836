using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 查询乱斗宝箱。
    /// </summary>
    [ProtoContract]
    public class CSQueryScuffleBoxReq
    {
    }
}
