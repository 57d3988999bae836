/*
 * Sends the phone number, address and reward text for a physical prize in one activity, identified
 * by type and id.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 上传领实物奖的手机号和地址。
    /// </summary>
    [ProtoContract]
    public class CSUploadUserPhoneReq
    {
        [ProtoMember(1)] public int active_type;
        [ProtoMember(2)] public int active_id;
        [ProtoMember(3)] public string phone_num;
        [ProtoMember(4)] public string address;
        [ProtoMember(5)] public string reward_info;
    }
}
