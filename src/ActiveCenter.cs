/// <summary>
/// 活动中心的约定。
/// </summary>
public class ActiveCenter
{
    /// <summary>
    /// 排行榜类型（1 PVP，2 挑战，3 乱斗由UIPiece直接写数字）。
    /// </summary>
    public enum RankType
    {
        CoolSummer = 4,
    }
}
