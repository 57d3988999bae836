/// <summary>
/// 本地抽奖表：按weight权重抽取。
/// </summary>
public class Lottery
{
    public static string tableName = "Lottery";
    public int id { get; set; }
    public int activeTab { get; set; }
    public int boxtype { get; set; }
    public int icon { get; set; }
    public int rewardId { get; set; }
    /// <summary>
    /// Relative weight: rows weighted 1 and 3 come up about 25% and 75% of the time.
    /// </summary>
    public int weight { get; set; }
}
