/*
 * Top bar showing a return button and the combat power of the current player data. SetReturn binds
 * the button, replacing any earlier handler, and RefreshCombat rereads the value from DataCenter.
 */
using System;
using UnityEngine;

/// <summary>
/// 界面顶栏：返回按钮和当前英雄的战斗力。
/// </summary>
public class UITop : MonoBehaviour
{
    private GameObject btnReturn;
    private UILabel lblCombat;

    /// <summary>
    /// 查找子节点并显示战斗力；界面会再显式调用一次。
    /// </summary>
    public void Awake()
    {
        btnReturn = transform.Find("btnReturn").gameObject;
        lblCombat = transform.Find("combat").GetComponent<UILabel>();
        RefreshCombat();
    }

    /// <summary>
    /// 点击返回按钮时调用onReturn。
    /// </summary>
    public void SetReturn(Action onReturn)
    {
        // onReturn must not be null, since it is called on every click.
        UIEventListener.Get(btnReturn).onClick = go => onReturn();
    }

    /// <summary>
    /// 显示当前穿戴英雄的战斗力。
    /// </summary>
    public void RefreshCombat()
    {
        lblCombat.text = DataCenter.Instance.GetPlayerDataComp().GetCombat().ToString();
    }
}
