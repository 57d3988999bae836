/*
 * Reply to the phone upload, holding only a return code.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 上传手机号的结果。
    /// </summary>
    [ProtoContract]
    public class CSUploadUserPhoneRes
    {
        [ProtoMember(1)] public int RetCode;
    }
}
