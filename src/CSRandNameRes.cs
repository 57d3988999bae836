/*
 * Random name reply: a return code and the generated name.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 随机名字。
    /// </summary>
    [ProtoContract]
    public class CSRandNameRes
    {
        [ProtoMember(1)] public int RetCode;
        [ProtoMember(2)] public string Name;
    }
}
