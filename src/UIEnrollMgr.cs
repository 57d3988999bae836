/*
 * Drives the enrollment window through a singleton. LoadUI stores the show type and callback, then
 * reuses the cached window or loads the prefab. OnLoadEnroll labels the button from the type: Free
 * gives the free label, and any other value gives the paid one. Clicking enroll closes the window,
 * clears the cache, and then invokes the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 枪王争霸报名界面管理：报名按钮关闭界面并调用给定的回调。
/// </summary>
public class UIEnrollMgr
{
    static UIEnrollMgr instance;

    public static UIEnrollMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIEnrollMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 报名方式：首次免费；之后人民币或钻石
    /// </summary>
    public enum ShowType
    {
        Free,
        RmbAndDiamond,
    }

    private UIBase m_window;
    private ShowType m_type;
    private Action OnEnroll;

    /// <summary>
    /// 打开报名界面，点报名时调用onEnroll
    /// </summary>
    public void LoadUI(ShowType type, Action onEnroll)
    {
        m_type = type;
        OnEnroll = onEnroll;

        if (m_window != null)
        {
            OnLoadEnroll(m_window);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/Enroll", OnLoadEnroll);
        }
    }

    private void OnLoadEnroll(UIBase obj)
    {
        m_window = obj;
        Transform btnEnroll = m_window.transform.Find("btnEnroll");
        btnEnroll.Find("Label").GetComponent<UILabel>().text = m_type == ShowType.Free ? "免费报名" : "付费报名";
        // Assigning onClick replaces the earlier handler, so rebinding a reused window does not
        // stack clicks.
        UIHelper.AddClickCallbackSelf(btnEnroll, OnClickEnroll);
    }

    private void OnClickEnroll(GameObject go)
    {
        // Hidden now and destroyed 20 seconds later; clearing the field makes a later LoadUI load
        // a new window.
        m_window.Close(20f);
        m_window = null;
        if (OnEnroll != null)
        {
            OnEnroll();
        }
    }
}
