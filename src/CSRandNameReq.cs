/*
 * Asks the server for a random name for the given sex.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 请求随机名字。
    /// </summary>
    [ProtoContract]
    public class CSRandNameReq
    {
        [ProtoMember(1)] public int Sex;
    }
}
