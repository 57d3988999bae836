/*
 * Holds the latest match-related server data for other code to read. Each setter replaces one
 * property, so each property is null until it is first set and then holds the last value given.
 */
using System.Collections.Generic;
using tf;

/// <summary>
/// 比赛数据：比赛类型、服务器时间、排行榜、自己的名次、乱斗宝箱、枪王争霸记录。
/// </summary>
public class MatchDataMgr
{
    static MatchDataMgr instance;

    public static MatchDataMgr Instance
    {
        get
        {
            // Created on first access.
            if (instance == null)
            {
                instance = new MatchDataMgr();
            }
            return instance;
        }
    }

    public enum MatchType
    {
        PVP,
        Melee,
        Master,
        GunKing,
    }

    /// <summary>
    /// 服务器时间（unix秒）
    /// </summary>
    public long ServerTime;

    /// <summary>
    /// Defaults to PVP, the first enum member, until SetMatchType is called.
    /// </summary>
    public MatchType CurMatchType { get; private set; }
    public CSQueryRankRes Board { get; private set; }
    public List<MyRankInfo> MyRankInfos { get; private set; }
    public CSQueryScuffleBoxRes ScuffleBox { get; private set; }
    public CSGetDoubletapRecordRes GunKingRecord { get; private set; }

    public void SetMatchType(MatchType type)
    {
        CurMatchType = type;
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    public void SetNetBoard(CSQueryRankRes res)
    {
        Board = res;
    }

    /// <summary>
    /// 自己在各排行榜的名次
    /// </summary>
    public void SetNetData(List<MyRankInfo> myRankInfo)
    {
        // The two SetNetData overloads are told apart by argument type.
        MyRankInfos = myRankInfo;
    }

    /// <summary>
    /// 枪王争霸历史记录
    /// </summary>
    public void SetNetData(CSGetDoubletapRecordRes res)
    {
        GunKingRecord = res;
    }

    public void SetNetScuffleBox(CSQueryScuffleBoxRes res)
    {
        ScuffleBox = res;
    }
}
