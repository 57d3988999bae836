/// <summary>
/// 提示：Tip界面显示一句话，2秒后隐藏。
/// </summary>
public class TipMgr
{
    static TipMgr instance;
    public static TipMgr Instance { get { return instance; } }

    UIBase tip;
    UILabel content;
    /// <summary>
    /// Handle of the one-shot hide timer. It is kept after firing so later tips can reset it.
    /// </summary>
    object hideTimer;

    public TipMgr()
    {
        instance = this;
    }

    public void setTipInfo(string text)
    {
        // The window is loaded only while none is held; later calls reuse it.
        if (tip == null)
            UIManager.Instance.LoadUI("UI/Prefab/Tip", OnLoadTip);
        content.text = text;
        tip.gameObject.SetActive(true);
        // Reset restarts the two seconds and re-adds the finished timer, so every new tip stays
        // visible for the full time.
        if (hideTimer == null)
            hideTimer = Timer.Instance.Add(2, 1, Hide);
        else
            Timer.Instance.Reset(hideTimer, 2, 1);
    }

    /// <summary>
    /// 网络请求失败的提示，带错误码。
    /// </summary>
    public void SetNetTipInfo(int retCode)
    {
        setTipInfo("网络异常，错误码：" + retCode);
    }

    void OnLoadTip(UIBase obj)
    {
        tip = obj;
        // The label is found through the child named content.
        content = obj.transform.Find("content").GetComponent<UILabel>();
    }

    void Hide()
    {
        if (tip != null)
            tip.gameObject.SetActive(false);
    }
}
