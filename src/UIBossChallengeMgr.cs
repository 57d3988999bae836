/*
 * Opens the Boss challenge window through a lazily created singleton and reports back through a
 * callback. LoadUI stores the callback, then either reuses the cached window at once or asks
 * UIManager to load the prefab. In both cases OnLoadBossChallenge caches the window and invokes
 * the most recently stored callback.
 */
using System;

/// <summary>
/// Boss挑战界面管理。
/// </summary>
public class UIBossChallengeMgr
{
    static UIBossChallengeMgr instance;

    public static UIBossChallengeMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIBossChallengeMgr();
            }
            return instance;
        }
    }

    private UIBase m_window;
    private Action OnLoadFinish;

    /// <summary>
    /// 打开Boss挑战界面，打开后调用onLoaded
    /// </summary>
    public void LoadUI(Action onLoaded)
    {
        OnLoadFinish = onLoaded;

        if (m_window != null)
        {
            OnLoadBossChallenge(m_window);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/BossChallenge", OnLoadBossChallenge);
        }
    }

    private void OnLoadBossChallenge(UIBase obj)
    {
        m_window = obj;
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }
}
