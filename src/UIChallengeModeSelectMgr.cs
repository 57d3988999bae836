/// <summary>
/// 挑战模式选择数据：进入Boss挑战时的服务器日期。
/// </summary>
public class UIChallengeModeSelectMgr
{
    static UIChallengeModeSelectMgr instance;

    public static UIChallengeModeSelectMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIChallengeModeSelectMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 服务器日期，yyyyMMdd
    /// </summary>
    public int CurDate { get; private set; }

    /// <summary>
    /// This is the only way to set CurDate, since its setter is private. The value is stored
    /// unchecked, in the yyyyMMdd form the property documents.
    /// </summary>
    public void SetData(int curDate)
    {
        CurDate = curDate;
    }
}
