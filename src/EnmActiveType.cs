/*
 * Activity type numbers that are sent to the server as active_type.
 */
namespace tf
{
    /// <summary>
    /// 活动类型（即请求里的active_type）。
    /// </summary>
    public enum EnmActiveType
    {
        EnmActiveTypePvp = 2,
        EnmActiveTypeLottery = 10,
        EnmActiveTypeCoolSummer = 11,
    }
}
