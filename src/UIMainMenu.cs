/*
 * Finds the main menu's sign-in button on Awake and wires it to open the sign-in window.
 * CheckLeftIcons shows the button only while SignMgr's isShow is true.
 */
using UnityEngine;

/// <summary>
/// 主界面：左侧图标（签到）。
/// </summary>
public class UIMainMenu : UIBase
{
    GameObject btnSign;

    void Awake()
    {
        base.Awake();
        btnSign = UIHelper.Child(transform, "left/btnSign").gameObject;
        UIEventListener.Get(btnSign).onClick = OnClickSign;
    }

    /// <summary>
    /// 签到图标在可签到时显示
    /// </summary>
    public void CheckLeftIcons()
    {
        btnSign.SetActive(SignMgr.Instance.isShow);
    }

    void OnClickSign(GameObject go)
    {
        SignMgr.Instance.LoadUI();
    }
}
