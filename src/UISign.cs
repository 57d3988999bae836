/*
 * Seven-day sign-in window. On Awake it finds each day's signed marker under the paths day1 to
 * day7, binds both buttons and draws the current state. Signing asks SignMgr to add a day and then
 * redraws, and closing goes through SignMgr.
 */
using UnityEngine;

/// <summary>
/// 七日签到界面：显示已签到的天数，签到按钮记录今天，关闭按钮关闭界面。
/// </summary>
public class UISign : UIBase
{
    GameObject[] days = new GameObject[7];
    UILabel lblDays;
    GameObject btnSign;
    GameObject btnClose;

    void Awake()
    {
        base.Awake();
        for (int i = 0; i < days.Length; i++)
        {
            days[i] = UIHelper.Child(transform, "days/day" + (i + 1) + "/signed").gameObject;
        }
        lblDays = UIHelper.Child(transform, "lblDays").GetComponent<UILabel>();
        btnSign = UIHelper.Child(transform, "btnSign").gameObject;
        btnClose = UIHelper.Child(transform, "btnClose").gameObject;
        UIEventListener.Get(btnSign).onClick = OnClickSign;
        UIEventListener.Get(btnClose).onClick = OnClickClose;
        UISucUpdate();
    }

    /// <summary>
    /// 刷新已签到的天数；签到按钮在可签到且未签满时显示
    /// </summary>
    public void UISucUpdate()
    {
        int dayIndex = SignMgr.Instance.dayIndex;
        for (int i = 0; i < days.Length; i++)
        {
            // Days before dayIndex are marked: a dayIndex of 3 shows day1 to day3 as signed and
            // hides the other four markers.
            days[i].SetActive(i < dayIndex);
        }
        lblDays.text = string.Format("已签到{0}天", dayIndex);
        // Hidden once all seven days are signed, even while isShow is true.
        btnSign.SetActive(SignMgr.Instance.isShow && dayIndex < days.Length);
    }

    void OnClickSign(GameObject go)
    {
        SignMgr.Instance.AddDay();
        UISucUpdate();
    }

    void OnClickClose(GameObject go)
    {
        SignMgr.Instance.Close();
    }
}
