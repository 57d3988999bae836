/*
 * Server time reply: a return code and the current time in Unix seconds.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 服务器时间（unix秒）。
    /// </summary>
    [ProtoContract]
    public class GetServerTimeRes
    {
        [ProtoMember(1)] public int RetCode;
        [ProtoMember(2)] public int cur_timestamp_ins;
    }
}
