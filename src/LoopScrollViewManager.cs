/*
 * Keeps one visible row per entry of itemDatas. The pool of rows grows by copying the template
 * under Grid/Item, and rows are never destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 循环列表：每条数据一行，行由模板行复制，多出的行隐藏以后再用。
/// </summary>
public class LoopScrollViewManager : MonoBehaviour
{
    public List<object> itemDatas = new List<object>();

    private UIScrollView scrollView;
    private UIGrid grid;
    private LoopBaseItem item;
    private List<LoopBaseItem> items;

    void Awake()
    {
        scrollView = GetComponent<UIScrollView>();
        grid = transform.Find("Grid").GetComponent<UIGrid>();
        item = transform.Find("Grid/Item").GetComponent<LoopBaseItem>();

        items = new List<LoopBaseItem>();
        // The template itself is row 0, so it is reused and hidden like any other row.
        items.Add(item);
    }

    /// <summary>
    /// 按itemDatas刷新列表
    /// </summary>
    public void RefreshLoopScrollView()
    {
        for (int i = items.Count; i < itemDatas.Count; i++)
        {
            items.Add(NGUITools.AddChild(grid.gameObject, item.gameObject).GetComponent<LoopBaseItem>());
        }

        // Example: with 5 rows and 3 data entries, rows 0 to 2 are shown and filled, and rows 3
        // and 4 are hidden.
        for (int i = 0; i < itemDatas.Count; i++)
        {
            items[i].gameObject.SetActive(true);
            items[i].UpdateData(itemDatas[i]);
        }
        for (int i = itemDatas.Count; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(false);
        }

        // Rows are laid out before the scroll resets, so it resets against the new content.
        grid.Reposition();
        scrollView.ResetPosition();
    }
}
