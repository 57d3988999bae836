/// <summary>
/// 规则界面管理：显示某个玩法或活动的规则。
/// </summary>
public class UIRuleMgr
{
    static UIRuleMgr instance;

    public static UIRuleMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIRuleMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// Null when no window is open; CloseSelf clears it so a later LoadUI loads the prefab again.
    /// </summary>
    private UIRule m_window;
    private string m_title;
    private string m_rule;

    /// <summary>
    /// 打开规则界面（已打开则换成新的内容）
    /// </summary>
    public void LoadUI(string title, string rule)
    {
        m_title = title;
        m_rule = rule;

        if (m_window != null)
        {
            RefreshUI();
        }
        else
        {
            // The text is applied in OnLoadRule, from the fields stored above, once the prefab has
            // loaded.
            UIManager.Instance.LoadUI("UI/Prefab/Rule", OnLoadRule);
        }
    }

    private void OnLoadRule(UIBase obj)
    {
        // The prefab's root UIBase must be a UIRule; otherwise the cast gives null and RefreshUI
        // throws.
        m_window = obj as UIRule;
        RefreshUI();
    }

    private void RefreshUI()
    {
        m_window.lblTitle.text = m_title;
        m_window.lblRule.text = m_rule;
    }

    public void CloseSelf()
    {
        if (m_window != null)
        {
            m_window.Close(20f);
            m_window = null;
        }
    }
}
