/*
 * Caches the rule window's labels and close button on Awake, and routes the close click through
 * UIRuleMgr.CloseSelf so the manager also clears its cached window.
 */
using UnityEngine;

/// <summary>
/// 规则界面：标题、规则和关闭按钮。
/// </summary>
public class UIRule : UIBase
{
    public UILabel lblTitle;
    public UILabel lblRule;
    public GameObject btnClose;

    void Awake()
    {
        base.Awake();

        lblTitle = transform.Find("LblTitle").GetComponent<UILabel>();
        lblRule = transform.Find("LblRule").GetComponent<UILabel>();
        btnClose = transform.Find("BtnClose").gameObject;

        UIEventListener.Get(btnClose).onClick = CloseThis;
    }

    void CloseThis(GameObject go)
    {
        UIRuleMgr.Instance.CloseSelf();
    }
}
