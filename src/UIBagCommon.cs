/*
 * A scrollable bag list that pools its rows. Awake finds the child widgets and seeds the pool with
 * the template row. RefreshScrollView grows the pool by cloning the template when more entries
 * arrive. It then binds and shows one row per entry, hides the extra rows and re-lays out the
 * grid. RefreshGridDatas only rebinds existing rows. The close button closes the bag through
 * UIBagCommonMgr and also closes the level toggles.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UIBagCommon : UIBase
{
    public UIScrollView scrollView;
    public UIGrid grid;
    public UIBagCommonItem item;
    private List<UIBagCommonItem> items;

    private GameObject btnClose;

    public UILabel lblTitle;

    void Awake()
    {
        base.Awake();

        scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        item = transform.Find("ScrollView/Grid/item").GetComponent<UIBagCommonItem>();
        btnClose = transform.Find("btnClose").gameObject;

        lblTitle = transform.Find("Sprite/Sprite/Label").GetComponent<UILabel>();

        items = new List<UIBagCommonItem>();
        // The template row is both the first pooled row and the source for every clone.
        items.Add(item);
        UIEventListener.Get(btnClose).onClick = CloseThis;
    }

    void CloseThis(GameObject go)
    {
        UIBagCommonMgr.Instance.CloseSelf();
        UILevelCommonMgr.Instance.CloseToggles();
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="datas"></param>
    public void RefreshScrollView(List<ActorDataComp> datas)
    {
        // With 5 entries and 3 pooled rows, num is 2 and two clones are added; with 2 entries num
        // is negative, nothing is cloned and the third row is hidden below.
        int num = datas.Count - items.Count;
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                UIBagCommonItem newItem = NGUITools.AddChild(grid.gameObject, item.gameObject).GetComponent<UIBagCommonItem>();
                items.Add(newItem);
            }
        }

        for (int i = 0; i < datas.Count; i++)
        {
            items[i].gameObject.SetActive(true);
            items[i].SetData(datas[i]);
        }
        for (int i = datas.Count; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(false);
        }

        // Reposition runs after the active states change so hidden rows leave no gaps, and
        // ResetPosition scrolls back to the start.
        grid.Reposition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="datas"></param>
    public void RefreshGridDatas(List<ActorDataComp> datas)
    {
        // Assumes datas.Count does not exceed the pool size, and it leaves rows shown or hidden as
        // they already are.
        for (int i = 0; i < datas.Count; i++)
        {
            items[i].SetData(datas[i]);
        }
    }
}
