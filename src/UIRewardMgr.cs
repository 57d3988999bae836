/*
 * Shows a list of rewards through a singleton. LoadUIByReward stores the goods, callback and title
 * settings, and always loads a new window. When the window arrives, any window still open is
 * closed and replaced, one row per goods entry is cloned from the template, and the grid is laid
 * out. CloseSelf closes the window and then runs the stored callback once.
 */
using System;
using UnityEngine;

/// <summary>
/// 奖励界面管理：列出获得的物品，关闭时调用回调。
/// </summary>
public class UIRewardMgr
{
    private static UIRewardMgr instance;

    public static UIRewardMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIRewardMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 奖励的状态：目前只有领取。
    /// </summary>
    public enum ShowState
    {
        Get,
    }

    private UIReward reward;
    private GoodsFactory.GoodsStandard[] goods;
    private Action onClose;
    private bool showTitle;
    private string title;

    /// <summary>
    /// 打开奖励界面：列出goods；showTitle时显示title；关闭界面时调用onClose。
    /// </summary>
    public void LoadUIByReward(GoodsFactory.GoodsStandard[] goods, Action onClose, bool showTitle = false, string title = null, ShowState state = ShowState.Get)
    {
        this.goods = goods;
        this.onClose = onClose;
        this.showTitle = showTitle;
        this.title = title;
        UIManager.Instance.LoadUI("UI/Prefab/Reward", OnLoadReward);
    }

    private void OnLoadReward(UIBase obj)
    {
        // 已开着的奖励界面换成新的
        if (reward != null)
        {
            reward.Close(20);
        }
        reward = obj as UIReward;

        reward.lblTitle.gameObject.SetActive(showTitle);
        if (showTitle)
        {
            reward.lblTitle.text = title;
        }

        // goods must not be null; an empty array gives a window with no rows.
        for (int i = 0; i < goods.Length; i++)
        {
            GameObject go = NGUITools.AddChild(reward.grid.gameObject, reward.item);
            // Each row is activated explicitly, so it shows even if the template is inactive.
            go.SetActive(true);
            go.transform.Find("name").GetComponent<UILabel>().text = GoodsFactory.GetGoodsName(goods[i]);
            go.transform.Find("num").GetComponent<UILabel>().text = ConstStringTable.GetNumIntern(goods[i].Number);
        }
        reward.grid.Reposition();

        UIEventListener.Get(reward.btnClose).onClick = go => CloseSelf();
    }

    /// <summary>
    /// 关闭奖励界面，再调用打开时给的回调。
    /// </summary>
    public void CloseSelf()
    {
        if (reward != null)
        {
            reward.Close(20);
            reward = null;
            // The callback is taken and cleared before it runs, so it fires once. If it opens
            // another reward window, the new callback it stores is kept.
            Action action = onClose;
            onClose = null;
            if (action != null)
                action();
        }
    }
}
