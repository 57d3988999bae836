/*
 * Caches the prize claim form's title label, phone and address inputs, and submit button on Awake
 * through UIHelper.Child. It binds no handlers itself.
 */
using UnityEngine;

/// <summary>
/// 领实物奖的表单：标题、手机号和地址输入框、提交按钮（由打开它的管理器绑定）。
/// </summary>
public class UIPhone : UIBase
{
    public UILabel lblTitle;
    public UIInput inputPhone;
    public UIInput inputAddress;
    public GameObject btnCommit;

    void Awake()
    {
        base.Awake();
        lblTitle = UIHelper.Child(transform, "lblTitle").GetComponent<UILabel>();
        inputPhone = UIHelper.Child(transform, "inputPhone").GetComponent<UIInput>();
        inputAddress = UIHelper.Child(transform, "inputAddress").GetComponent<UIInput>();
        btnCommit = UIHelper.Child(transform, "btnCommit").gameObject;
    }
}
