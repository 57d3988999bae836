using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 查询枪王争霸历史记录。
    /// </summary>
    [ProtoContract]
    public class CSGetDoubletapRecordReq
    {
    }
}
