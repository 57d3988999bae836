/*
 * Shows a purchase confirmation box through a singleton. LoadUI stores the text, then refreshes
 * the open box or loads the prefab; on load, OnLoadBuyConfirm caches the window, fills the label
 * and binds both buttons. The close button, or CloseSelf, closes the box at once and clears the
 * cache, so the next LoadUI loads a new one.
 */
using UnityEngine;

/// <summary>
/// 购买确认框：显示提示文字，点确定调用OnClickCall，点关闭关掉确认框。
/// </summary>
public class UIBuyConfirmMgr
{
    static UIBuyConfirmMgr instance;
    public static UIBuyConfirmMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIBuyConfirmMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 点确定时调用，由打开确认框的界面设置。
    /// </summary>
    public UIEventListener.VoidDelegate OnClickCall;

    private UIBase window;
    private string content;

    public void LoadUI(string text)
    {
        content = text;
        if (window != null)
        {
            SetContent();
            return;
        }
        UIManager.Instance.LoadUI("UI/Prefab/BuyConfirm", OnLoadBuyConfirm);
    }

    private void OnLoadBuyConfirm(UIBase obj)
    {
        window = obj;
        SetContent();
        UIHelper.AddClickCallbackSelf(window.transform.Find("btnOK"), OnClickOK);
        UIHelper.AddClickCallbackSelf(window.transform.Find("btnClose"), OnClickClose);
    }

    private void SetContent()
    {
        window.transform.Find("content").GetComponent<UILabel>().text = content;
    }

    private void OnClickOK(GameObject go)
    {
        if (OnClickCall != null)
        {
            // OK does not close the box itself; closing is left to the caller's OnClickCall, for
            // example by calling CloseSelf.
            OnClickCall(go);
        }
    }

    private void OnClickClose(GameObject go)
    {
        CloseSelf();
    }

    public void CloseSelf()
    {
        if (window != null)
        {
            window.Close(0);
            window = null;
        }
    }
}
