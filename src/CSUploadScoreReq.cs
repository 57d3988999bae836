/*
 * Uploads one score to the rank board of the given type.
 */
using ProtoBuf;

namespace tf
{
    /// <summary>
    /// 上传排行榜积分。
    /// </summary>
    [ProtoContract]
    public class CSUploadScoreReq
    {
        [ProtoMember(1)] public int rank_type;
        [ProtoMember(2)] public int score;
    }
}
