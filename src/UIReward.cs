/*
 * Caches the reward window's title, grid, row template and close button on Awake. UIRewardMgr
 * clones the template into the grid once per reward.
 */
using UnityEngine;

/// <summary>
/// 奖励界面：标题、奖励列表（每项物品名和数量）、关闭按钮。
/// </summary>
public class UIReward : UIBase
{
    public UILabel lblTitle;
    public UIGrid grid;
    public GameObject item;
    public GameObject btnClose;

    private void Awake()
    {
        base.Awake();
        lblTitle = transform.Find("title").GetComponent<UILabel>();
        grid = transform.Find("grid").GetComponent<UIGrid>();
        item = transform.Find("item").gameObject;
        btnClose = transform.Find("btnClose").gameObject;
    }
}
