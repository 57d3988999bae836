/*
 * Owns the main menu screen, which is loaded on its first show and then toggled active. It also
 * holds the last PVP rank activity info handed to it.
 */
using tf;

/// <summary>
/// 大厅：主界面的打开、显示和隐藏。
/// </summary>
public class HallSys
{
    static HallSys instance;
    public static HallSys Instance { get { return instance; } }

    UIMainMenu mainMenu;

    /// <summary>
    /// 最近一次收到的PVP排行活动信息
    /// </summary>
    public PvpRankActiveInfo PVPActiveInfo { get; private set; }

    public HallSys()
    {
        instance = this;
    }

    /// <summary>
    /// 主界面，未打开时为空
    /// </summary>
    public UIMainMenu GetUIMainMenu()
    {
        return mainMenu;
    }

    /// <summary>
    /// 显示（第一次时打开）或隐藏主界面，显示时刷新左侧图标
    /// </summary>
    public void ShowMainUI(bool show = true)
    {
        // Before the menu has loaded, hiding does nothing and showing starts the load. The load
        // callback refreshes the left icons once the menu exists.
        if (mainMenu == null)
        {
            if (show)
            {
                UIManager.Instance.LoadUI("UI/Prefab/MainMenu", OnLoadMainMenu);
            }
            return;
        }
        mainMenu.gameObject.SetActive(show);
        if (show)
        {
            mainMenu.CheckLeftIcons();
        }
    }

    void OnLoadMainMenu(UIBase obj)
    {
        mainMenu = obj as UIMainMenu;
        mainMenu.CheckLeftIcons();
    }

    /// <summary>
    /// Replaces the stored info; PVPActiveInfo is null until the first call.
    /// </summary>
    public void SetPVPActiveInfo(PvpRankActiveInfo info)
    {
        PVPActiveInfo = info;
    }
}
