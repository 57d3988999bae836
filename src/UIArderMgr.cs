/*
 * Opens the treasure window, loading it on first use and reusing it afterwards, then runs the
 * caller's callback. Nothing here closes or clears the window, so once it is loaded every later
 * LoadUI reuses it.
 */
using System;

/// <summary>
/// 寻宝界面管理。
/// </summary>
public class UIArderMgr
{
    static UIArderMgr instance;

    public static UIArderMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIArderMgr();
            }
            return instance;
        }
    }

    public enum UIArderType
    {
        Treasure,
    }

    private UIBase m_window;
    /// <summary>
    /// Kept so OnLoadArder can run it when the load calls back.
    /// </summary>
    private Action OnLoadFinish;

    /// <summary>
    /// 打开寻宝界面，打开后调用onLoaded
    /// </summary>
    public void LoadUI(Action onLoaded, UIArderType type)
    {
        OnLoadFinish = onLoaded;

        if (m_window != null)
        {
            OnLoadArder(m_window);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/Arder", OnLoadArder);
        }
    }

    private void OnLoadArder(UIBase obj)
    {
        m_window = obj;
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }
}
