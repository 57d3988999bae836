/// <summary>
/// 奖励表：goods是物品串（类型,id,数量;...）。
/// </summary>
public class Reward
{
    /// <summary>
    /// Table name; a row is read into id and goods.
    /// </summary>
    public static string tableName = "Reward";
    public int id { get; set; }
    public string goods { get; set; }
}
