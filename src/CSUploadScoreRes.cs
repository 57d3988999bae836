/*
 * Reply to a score upload, holding only a return code.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 上传积分的结果。
    /// </summary>
    [ProtoContract]
    public class CSUploadScoreRes
    {
        [ProtoMember(1)] public int RetCode;
    }
}
