/// <summary>
/// 任务统计的变量类型。
/// </summary>
public enum GameVarType
{
    /// <summary>参加枪王争霸</summary>
    MainGunKing,
}
