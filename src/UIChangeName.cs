/*
 * Caches the rename popup's name input and confirm button in public fields on Awake.
 */
using UnityEngine;

/// <summary>
/// 改名弹窗：名字输入框和确定按钮。
/// </summary>
public class UIChangeName : UIBase
{
    public UIInput inputName;
    public GameObject btnConfirm;

    void Awake()
    {
        base.Awake();

        inputName = transform.Find("InputName").GetComponent<UIInput>();
        btnConfirm = transform.Find("BtnConfirm").gameObject;
    }
}
