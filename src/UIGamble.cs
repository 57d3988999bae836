/*
 * On Awake, looks up the parts of the lucky draw window and exposes them through public fields,
 * grouped under gambleOne for the networked draw and gambleTwo for the local one. Only lookups
 * happen here, so each path must exist in the prefab: a missing node makes Find return null, and
 * the next member access throws.
 */
using UnityEngine;

/// <summary>
/// 抽奖界面：两个页签（active1网络、active2本地），八个奖品格子，两种抽奖的按钮。
/// </summary>
public class UIGamble : UIBase
{
    public UITop top;
    public GameObject activeOne;
    public GameObject activeTwo;
    public UITexture bgTxt;
    public UIGambleItem[] items;

    //网络抽奖
    public GameObject gambleOne;
    public GameObject btnStart;
    public GameObject btnTurn;
    public UILabel lblKeyCount;

    //本地抽奖
    public GameObject gambleTwo;
    public GameObject btnGambleTwoStart;

    /// <summary>
    /// 转盘转动时挡住点击。
    /// </summary>
    public GameObject forbidClick;

    private void Awake()
    {
        base.Awake();
        top = transform.Find("Top").GetComponent<UITop>();
        activeOne = transform.Find("toggles/active1").gameObject;
        activeTwo = transform.Find("toggles/active2").gameObject;
        bgTxt = transform.Find("bg").GetComponent<UITexture>();

        Transform grid = transform.Find("items");
        // The array is sized from the items node's children, not fixed, so each child fills one
        // slot in sibling order. A child without UIGambleItem leaves a null slot.
        items = new UIGambleItem[grid.childCount];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = grid.GetChild(i).GetComponent<UIGambleItem>();
        }

        gambleOne = transform.Find("gambleOne").gameObject;
        btnStart = transform.Find("gambleOne/btnStart").gameObject;
        btnTurn = transform.Find("gambleOne/btnTurn").gameObject;
        lblKeyCount = transform.Find("gambleOne/lblKeyCount").GetComponent<UILabel>();

        gambleTwo = transform.Find("gambleTwo").gameObject;
        btnGambleTwoStart = transform.Find("gambleTwo/btnStart").gameObject;

        forbidClick = transform.Find("forbidClick").gameObject;
    }
}
