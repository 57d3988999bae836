/*
 * Gun-king history reply, which carries only a return code here.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 枪王争霸历史记录。
    /// </summary>
    [ProtoContract]
    public class CSGetDoubletapRecordRes
    {
        [ProtoMember(1)] public int RetCode;
    }
}
