/*
 * Scuffle box reply, carrying only a return code.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 乱斗宝箱。
    /// </summary>
    [ProtoContract]
    public class CSQueryScuffleBoxRes
    {
        [ProtoMember(1)] public int RetCode;
    }
}
