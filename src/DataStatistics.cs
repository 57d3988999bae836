using System.Collections.Generic;

/// <summary>
/// 数据统计：记下每个统计事件（事件名和参数），如同统计SDK的上报。
/// </summary>
public static class DataStatistics
{
    /// <summary>
    /// 已上报的事件
    /// </summary>
    public static List<string> events = new List<string>();

    /// <summary>
    /// 枪王赛战绩
    /// </summary>
    public static void StatisticsGunking(int winNum, int enrolWay)
    {
        events.Add("gunking:" + winNum + "," + enrolWay);
    }

    /// <summary>
    /// 抽奖结果类型
    /// </summary>
    public static void StatisticsLottery(string type)
    {
        events.Add("lottery:" + type);
    }
}
