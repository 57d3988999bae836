/*
 * Draw reply: a status code and one jackpot entry from the server.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 抽奖结果（status为0成功）。
    /// </summary>
    [ProtoContract]
    public class CSDrawRes
    {
        [ProtoMember(1)] public int status;
        [ProtoMember(2)] public JackpotGoodsInfo jockpot;
    }
}
