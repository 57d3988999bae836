/*
 * Holds the activity list and server timestamp from an activity-center response, and finds which
 * activity of a type is running at that timestamp. The constructor publishes the instance, so
 * Instance stays null until one is built. SetActiveCenter must run before GetDuringActive can find
 * anything.
 */
using System.Collections.Generic;
using tf;

/// <summary>
/// 运营活动中心：保存服务器给的活动列表和服务器时间。
/// </summary>
public class OperateCenter
{
    static OperateCenter instance;
    public static OperateCenter Instance { get { return instance; } }

    List<CSGetActiveCenterRes.ActiveInfo> activeList = new List<CSGetActiveCenterRes.ActiveInfo>();
    long serverTime;

    public OperateCenter()
    {
        instance = this;
    }

    /// <summary>
    /// 活动中心数据初始化。
    /// </summary>
    public void SetActiveCenter(CSGetActiveCenterRes res, long timestamp)
    {
        // Replaces the earlier list and time wholesale. serverTime does not advance afterwards.
        activeList = res.active_list;
        serverTime = timestamp;
    }

    /// <summary>
    /// 该类型正在进行的活动，没有则为null。
    /// </summary>
    public CSGetActiveCenterRes.ActiveInfo GetDuringActive(EnmActiveType type)
    {
        foreach (CSGetActiveCenterRes.ActiveInfo info in activeList)
        {
            // Half-open window: start 100 and end 200 match times 100 to 199 but not 200. The
            // first match in list order wins.
            if (info.type == (int)type && info.start_timestamp <= serverTime && serverTime < info.end_timestamp)
                return info;
        }
        return null;
    }
}
