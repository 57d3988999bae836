/*
 * Shows the leaderboard panel for a rank reply, loading its prefab the first time and reusing it
 * afterwards. The ranked rows go into a looping scroll view, and the player's own entry goes into
 * a separate row.
 */
using UnityEngine;

using tf;

public class ActiveIntegralRankMgr
{

    static ActiveIntegralRankMgr instance;

    public static ActiveIntegralRankMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ActiveIntegralRankMgr();
            }
            return instance;
        }
    }

    private UIIntegralRankInfo m_window;

    //活动数据
    private CSQueryRankRes m_activeData;

    public void Show(CSQueryRankRes activeData)
    {
        // Stored so OnLoadRankInfo can fill the panel once the prefab arrives.
        m_activeData = activeData;

        if (m_window != null)
        {
            m_window.gameObject.SetActive(true);
            RefreshUI(activeData);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/ActiveIntegralRank", OnLoadRankInfo);
        }
    }

    private void OnLoadRankInfo(UIBase obj)
    {
        m_window = obj as UIIntegralRankInfo;

        AddListener();

        RefreshUI(m_activeData);
    }

    private void AddListener()
    {
    }

    private void RemoveListener()
    {
    }


    public void Close()
    {
        if (m_window != null)
        {
            RemoveListener();
            m_window.Close(20f);

            m_window = null;
            // The instance is dropped only when a window was open; otherwise the same instance
            // stays.
            instance = null;
        }
    }

    public void Hide()
    {
        // Unity's object test is false for a destroyed window as well as for null.
        if (m_window)
        {
            m_window.gameObject.SetActive(false);
            m_activeData = null;
        }
    }

    public void RefreshUI(CSQueryRankRes activeData)
    {
        // Rows are cleared and refilled in reply order before the scroll view redraws.
        m_window.m_loopScrollView.itemDatas.Clear();
        for (int i = 0; i < activeData.query_rank_list.Count; i++)
        {
            m_window.m_loopScrollView.itemDatas.Add(activeData.query_rank_list[i]);
        }
        m_window.m_loopScrollView.RefreshLoopScrollView();

        // The player's own row reuses the list item's formatting, so rank 0 shows as unranked.
        m_window.m_myitem.UpdateItem(activeData.my_rank.rank, activeData.my_rank.name, activeData.my_rank.score.ToString());
    }
}
