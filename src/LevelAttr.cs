/// <summary>
/// 关卡表。
/// </summary>
public class LevelAttr
{
    public static string tableName = "LevelAttr";
    public int id { get; set; }
    /// <summary>
    /// Holds a TFW.LevelType value as an int.
    /// </summary>
    public int levelType { get; set; }
    /// <summary>
    /// LevelTypeMgr shows this name in its unlock tip.
    /// </summary>
    public string name { get; set; }
}
