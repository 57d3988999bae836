/// <summary>
/// 道具表：get是获取途径（关卡id，逗号分隔）。
/// </summary>
public class Items
{
    /// <summary>
    /// Name of the config table for these rows, the same role LevelTypeAttr.tableName plays in
    /// SqliteMgr.GetTable.
    /// </summary>
    public static string tableName = "Items";
    public int id { get; set; }
    public string name { get; set; }
    public string pic { get; set; }
    public int type { get; set; }
    public string get { get; set; }
}
