/*
 * Serves four PVP modes with one window. LoadUI records the mode and callback, then reuses the
 * cached window or loads the prefab. OnLoadPVP caches the window, sets the title for the mode and
 * invokes the callback, so calling LoadUI with another mode retitles an open window in place.
 */
using System;

/// <summary>
/// 竞技界面管理：排位、乱斗、武器大师、枪王争霸共用一个界面，标题显示玩法。
/// </summary>
public class UIPVPMgr
{
    static UIPVPMgr instance;

    public static UIPVPMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIPVPMgr();
            }
            return instance;
        }
    }

    public enum UIPVPType
    {
        PVP,
        Melee,
        Master,
        GunKing,
    }

    private UIBase m_window;
    private Action OnLoadFinish;
    private UIPVPType m_type;

    /// <summary>
    /// 打开该玩法的竞技界面，打开后调用onLoaded
    /// </summary>
    public void LoadUI(Action onLoaded, UIPVPType type)
    {
        OnLoadFinish = onLoaded;
        m_type = type;

        if (m_window != null)
        {
            OnLoadPVP(m_window);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/PVP", OnLoadPVP);
        }
    }

    private void OnLoadPVP(UIBase obj)
    {
        m_window = obj;
        m_window.transform.Find("title").GetComponent<UILabel>().text = GetTitle(m_type);
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }

    private string GetTitle(UIPVPType type)
    {
        switch (type)
        {
            case UIPVPType.PVP:
                return "排位模式";
            case UIPVPType.Melee:
                return "乱斗模式";
            case UIPVPType.Master:
                return "武器大师";
            // The default covers GunKing and any value outside the enum; for example, (UIPVPType)7
            // also gets the gun king title.
            default:
                return "枪王争霸";
        }
    }
}
