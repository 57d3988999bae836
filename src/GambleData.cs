/// <summary>
/// 一个抽奖页签：活动类型和抽奖方式。
/// </summary>
public class GambleData
{
    /// <summary>
    /// Plain holder pairing one tab's activity type with its draw way.
    /// </summary>
    public int type;
    public GambleWay way;

    public GambleData(int type, GambleWay way)
    {
        this.type = type;
        this.way = way;
    }
}
