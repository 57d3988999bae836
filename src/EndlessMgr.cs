/*
 * Lazy singleton that loads the Endless window once through UIManager and reuses it afterwards.
 * Each LoadUI stores the rank reply and the callback, and the callback runs once the window is
 * available.
 */
using System;
using tf;

/// <summary>
/// 无尽挑战界面管理：保存打开时的挑战排行榜。
/// </summary>
public class EndlessMgr
{
    static EndlessMgr instance;

    public static EndlessMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EndlessMgr();
            }
            return instance;
        }
    }

    private UIBase m_window;
    private Action OnLoadFinish;

    /// <summary>
    /// 挑战排行榜
    /// </summary>
    public CSQueryRankRes RankRes { get; private set; }

    /// <summary>
    /// 打开无尽挑战界面，打开后调用onLoaded
    /// </summary>
    public void LoadUI(Action onLoaded, CSQueryRankRes rankRes)
    {
        OnLoadFinish = onLoaded;
        RankRes = rankRes;

        // A cached window skips UIManager and calls the callback at once, with RankRes already
        // replaced.
        if (m_window != null)
        {
            OnLoadEndless(m_window);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/Endless", OnLoadEndless);
        }
    }

    private void OnLoadEndless(UIBase obj)
    {
        m_window = obj;
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }
}
