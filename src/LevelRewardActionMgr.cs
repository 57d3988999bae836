/*
 * Collects a phone number and address for a physical prize. LoadPhoneUI records the reward and
 * activity, then loads the form or refreshes the open one. Commit uploads the data with input
 * blocked and a direct callback. The reply either raises GetAwardSuc or shows an error tip with
 * the returned code.
 */
using System;
using Net;
using tf;
using UnityEngine;

/// <summary>
/// 实物奖励：打开手机号表单，提交后上传手机号和地址，成功时发出GetAwardSuc。
/// </summary>
public class LevelRewardActionMgr
{
    static LevelRewardActionMgr instance;
    public static LevelRewardActionMgr Instance { get { return instance; } }

    /// <summary>
    /// 手机号上传成功
    /// </summary>
    public static event Action GetAwardSuc;

    UIPhone phone;
    GoodsFactory.GoodsStandard goods;
    int activeType;
    int activeId;
    string title;

    public LevelRewardActionMgr()
    {
        instance = this;
    }

    /// <summary>
    /// 打开手机号表单，记下所领的奖励和活动
    /// </summary>
    public void LoadPhoneUI(GoodsFactory.GoodsStandard goods, int activeType, int activeId, string title)
    {
        // These are stored before the form loads because OnLoadPhone and OnClickCommit read them
        // later.
        this.goods = goods;
        this.activeType = activeType;
        this.activeId = activeId;
        this.title = title;
        if (phone != null)
        {
            OnLoadPhone(phone);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/Phone", OnLoadPhone);
        }
    }

    void OnLoadPhone(UIBase obj)
    {
        phone = obj as UIPhone;
        phone.lblTitle.text = title;
        // Assigning onClick replaces the handler, so refreshing an open form does not bind commit
        // twice.
        UIEventListener.Get(phone.btnCommit).onClick = OnClickCommit;
    }

    void OnClickCommit(GameObject go)
    {
        // reward_info joins the title, a label and the goods id; title "A" and id 1001 give
        // "A奖励ID：1001".
        HttpHelper.HH.SendMsg(CSCmdType.CS_UPLOAD_USER_PHONE_REQ, new CSUploadUserPhoneReq()
        {
            active_type = activeType,
            active_id = activeId,
            phone_num = phone.inputPhone.value,
            address = phone.inputAddress.value,
            reward_info = title + "奖励ID：" + goods.GoodsID
        }, OnUploadPhone, true, 10);
    }

    void OnUploadPhone(Message msg)
    {
        // 请求失败或超时：显示网络提示
        if (msg == null)
        {
            TipMgr.Instance.SetNetTipInfo(-1);
            return;
        }
        CSUploadUserPhoneRes res = msg.Body<CSUploadUserPhoneRes>();
        if (res.RetCode == 0)
        {
            if (GetAwardSuc != null) GetAwardSuc();
        }
        else
        {
            TipMgr.Instance.SetNetTipInfo(res.RetCode);
        }
    }

    public void ClosePhone()
    {
        if (phone != null)
        {
            // Dropping the reference makes the next LoadPhoneUI load a fresh form.
            phone.Close(20f);
            phone = null;
        }
    }
}
