/*
 * Counts mission progress per type, in memory only. A type that was never added reads as 0.
 */
using System.Collections.Generic;

/// <summary>
/// 任务：按变量类型累计完成次数。
/// </summary>
public class TaskMgr
{
    static TaskMgr instance;

    public static TaskMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TaskMgr();
            }
            return instance;
        }
    }

    private Dictionary<GameVarType, int> missionDates = new Dictionary<GameVarType, int>();

    /// <summary>
    /// 该类型的任务次数加num
    /// </summary>
    public void AddMissionTypeDate(GameVarType type, int num)
    {
        // Read then written, so a first add starts from 0: adding 3 twice gives 6.
        missionDates[type] = GetMissionTypeDate(type) + num;
    }

    public int GetMissionTypeDate(GameVarType type)
    {
        int num;
        missionDates.TryGetValue(type, out num);
        return num;
    }
}
