/*
 * Protobuf head carried by every message; HttpHelper fills cmd and name on each request.
 */
using ProtoBuf;
using tf;

namespace Net
{
    /// <summary>
    /// 包头：协议号、玩家名字，回复里还有服务器时间（unix秒）。
    /// </summary>
    [ProtoContract]
    public class MessageHead
    {
        [ProtoMember(1)] public CSCmdType cmd;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public long timestamp;
    }
}
