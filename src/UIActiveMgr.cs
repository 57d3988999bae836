/*
 * Manages the activity-center window and a phone-and-address form. Opening the center loads or
 * reuses the window, wires its close button and runs the caller's callback. If the cool-summer
 * activity is running at OperateCenter's stored time, it requests that activity's data. A
 * successful reply goes to the cool-summer mode; a failed one shows a network tip with the error
 * code. UploadPhone opens the form and hands the entered phone and address to the caller on
 * commit.
 */
using System;
using UnityEngine;
using Net;
using tf;

/// <summary>
/// 活动中心界面管理：打开活动中心，显示正在进行的清凉一夏活动。
/// </summary>
public class UIActiveMgr
{
    static UIActiveMgr instance;

    public static UIActiveMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIActiveMgr();
            }
            return instance;
        }
    }

    private UIBase m_window;
    private Action OnLoadFinish;
    private IActiveMode m_coolSummerMode = new ActiveCoolSummerMode();

    private UIPhone m_phone;
    private Action<string, string> OnPhoneCommit;
    private string m_phoneTitle;

    /// <summary>
    /// 打开活动中心，打开后调用onLoaded
    /// </summary>
    public void LoadUI(Action onLoaded)
    {
        OnLoadFinish = onLoaded;

        if (m_window != null)
        {
            OnLoadActiveCenter(m_window);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/ActiveCenter", OnLoadActiveCenter);
        }
    }

    private void OnLoadActiveCenter(UIBase obj)
    {
        m_window = obj;
        UIHelper.AddClickCallbackSelf(obj.transform.Find("btnClose"), go => CloseSelf());
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }

        // Uses OperateCenter's stored timestamp, so this check depends on SetActiveCenter having
        // run.
        if (OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer) != null)
        {
            CSGetActiveInfoReq req = new CSGetActiveInfoReq();
            req.active_type = (int)EnmActiveType.EnmActiveTypeCoolSummer;
            // The reply is handled later, in OnGetCoolSummerInfo.
            HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, req, OnGetCoolSummerInfo, false, 10);
        }
    }

    /// <summary>
    /// 收到清凉一夏活动数据
    /// </summary>
    private void OnGetCoolSummerInfo(Message msg)
    {
        // Ignores a missing message and any reply that arrives after the window was closed.
        if (msg != null && m_window != null)
        {
            CSGetActiveInfoRes res = msg.Body<CSGetActiveInfoRes>();
            if (res != null)
            {
                // RetCode 0 means success; any other code is shown in a tip.
                if (res.RetCode == 0)
                {
                    m_coolSummerMode.Show(res);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }

    /// <summary>
    /// 关闭活动中心和它的活动界面
    /// </summary>
    public void CloseSelf()
    {
        if (m_window != null)
        {
            m_window.Close(20f);
            m_window = null;
        }
        // The mode is closed even when no window was held.
        m_coolSummerMode.Close();

        // Clearing the instance makes the next Instance access build a new manager, with a fresh
        // cool-summer mode and no phone form reference.
        instance = null;
    }

    /// <summary>
    /// 打开填写手机号和地址的界面，提交时交给onCommit
    /// </summary>
    public void UploadPhone(string title, Action<string, string> onCommit)
    {
        m_phoneTitle = title;
        OnPhoneCommit = onCommit;

        if (m_phone != null)
        {
            OnLoadPhone(m_phone);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/Phone", OnLoadPhone);
        }
    }

    private void OnLoadPhone(UIBase obj)
    {
        m_phone = obj as UIPhone;
        m_phone.lblTitle.text = m_phoneTitle;
        // Assigning onClick replaces any earlier handler, so reopening does not stack commits.
        UIEventListener.Get(m_phone.btnCommit).onClick = OnClickCommitPhone;
    }

    private void OnClickCommitPhone(GameObject go)
    {
        // Passes phone first, then address.
        OnPhoneCommit(m_phone.inputPhone.value, m_phone.inputAddress.value);
        m_phone.Close(20f);
        // Cleared so the next UploadPhone loads a new form.
        m_phone = null;
    }
}
