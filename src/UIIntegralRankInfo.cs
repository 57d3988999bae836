/*
 * Finds the leaderboard panel's scroll view, own-rank row and tag label under its root child when
 * it wakes.
 */
using UnityEngine;

using tf;

public class UIIntegralRankInfo : UIBase
{
    private Transform _transform;

    public LoopScrollViewManager m_loopScrollView;
    public UIIntegralRankItem m_myitem;
    public UILabel m_tagNameT;

    public void Awake()
    {
        base.Awake();
        _transform = transform;

        m_loopScrollView = _transform.Find("root/LoopScrollView").GetComponent<LoopScrollViewManager>();
        // The player's own row uses the same item component as the scroll-view entries.
        m_myitem = _transform.Find("root/myRank").GetComponent<UIIntegralRankItem>();

        m_tagNameT = _transform.Find("root/TagName").GetComponent<UILabel>();
    }
}
