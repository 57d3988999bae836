/// <summary>
/// 玩法开启表：id是关卡类型（LevelType），剧情进行到unlockLevel关时开启。
/// </summary>
public class LevelTypeAttr
{
    public static string tableName = "LevelTypeAttr";
    public int id { get; set; }
    /// <summary>
    /// Compared with LevelPatternMgr.GetNormalLevelID; an equal or higher story level opens the
    /// mode.
    /// </summary>
    public int unlockLevel { get; set; }
}
