/*
 * Lazy singleton that loads the EquipMent window once through UIManager, reuses it on later LoadUI
 * calls, and runs the stored callback whenever the window becomes available.
 */
using System;

/// <summary>
/// 装备界面管理：材料的碎片界面从这里打开。
/// </summary>
public class EquipMentMgr
{
    static EquipMentMgr instance;

    public static EquipMentMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EquipMentMgr();
            }
            return instance;
        }
    }

    private UIBase m_window;
    private Action OnLoadFinish;

    /// <summary>
    /// 打开装备界面，打开后调用onLoaded
    /// </summary>
    public void LoadUI(Action onLoaded)
    {
        OnLoadFinish = onLoaded;

        if (m_window != null)
        {
            OnLoadEquipMent(m_window);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/EquipMent", OnLoadEquipMent);
        }
    }

    private void OnLoadEquipMent(UIBase obj)
    {
        m_window = obj;
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }

    public void CloseSelf()
    {
        if (m_window != null)
        {
            m_window.Close(20f);
            // Forgetting the window here makes the next LoadUI load a fresh one through UIManager;
            // a second CloseSelf call does nothing.
            m_window = null;
        }
    }
}
