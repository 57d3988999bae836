/*
 * Opens the story level window. LoadUI resolves the level id, then reuses the cached window or
 * loads the prefab. OnLoadStoryLevel caches the window, writes the level's name from LevelAttrDB
 * into the level label, and invokes the callback.
 */
using System;

/// <summary>
/// 剧情关卡界面管理：打开时选中给定的关卡，没有给则选中玩家当前的剧情关卡。
/// </summary>
public class UIStoryLevelMgr
{
    static UIStoryLevelMgr instance;

    public static UIStoryLevelMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIStoryLevelMgr();
            }
            return instance;
        }
    }

    private UIBase m_window;
    private Action OnLoadFinish;
    private int m_levelId;

    /// <summary>
    /// 打开剧情关卡界面，选中levelId（0为当前剧情关卡），打开后调用onLoaded
    /// </summary>
    public void LoadUI(Action onLoaded, int levelId = 0)
    {
        OnLoadFinish = onLoaded;
        // Zero or negative ids fall back to the current normal level, so LoadUI(cb, -1) behaves
        // like LoadUI(cb).
        m_levelId = levelId > 0 ? levelId : LevelPatternMgr.Instance.GetNormalLevelID();

        if (m_window != null)
        {
            OnLoadStoryLevel(m_window);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/StoryLevel", OnLoadStoryLevel);
        }
    }

    private void OnLoadStoryLevel(UIBase obj)
    {
        m_window = obj;
        m_window.transform.Find("level").GetComponent<UILabel>().text = DataCenter.Instance.LevelAttrDB[m_levelId].name;
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }
}
