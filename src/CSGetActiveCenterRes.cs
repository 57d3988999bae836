/*
 * Activity-center reply: a return code and a list of activities, each with id, type, start and end
 * timestamps and a rule string.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 活动中心：所有活动的列表。
    /// </summary>
    [ProtoContract]
    public class CSGetActiveCenterRes
    {
        [ProtoMember(1)] public int RetCode;
        /// <summary>
        /// The list is get-only and created empty, so protobuf-net adds decoded entries into it,
        /// and a reply without entries leaves it empty.
        /// </summary>
        [ProtoMember(2)] public List<ActiveInfo> active_list { get; } = new List<ActiveInfo>();

        /// <summary>
        /// 一个活动：ID、类型（EnmActiveType）、起止时间（unix秒）和规则。
        /// </summary>
        [ProtoContract]
        public class ActiveInfo
        {
            [ProtoMember(1)] public int id;
            [ProtoMember(2)] public int type;
            [ProtoMember(3)] public int start_timestamp;
            [ProtoMember(4)] public int end_timestamp;
            [ProtoMember(5)] public string rule;
        }
    }
}
