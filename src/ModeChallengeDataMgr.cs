/// <summary>
/// 无尽挑战数据：进入时的服务器日期。
/// </summary>
public class ModeChallengeDataMgr
{
    /// <summary>
    /// Created on first read of Instance, so every caller shares one stored date.
    /// </summary>
    static ModeChallengeDataMgr instance;

    public static ModeChallengeDataMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ModeChallengeDataMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 服务器日期，yyyyMMdd
    /// </summary>
    public int CurDate { get; private set; }

    /// <summary>
    /// Overwrites the previous date with the value as given, without any check.
    /// </summary>
    public void SetData(int curDate)
    {
        CurDate = curDate;
    }
}
