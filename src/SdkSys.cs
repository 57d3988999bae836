/// <summary>
/// 渠道SDK：付费请求交给计费SDK（PaySdk），结果交给BuyMgr。
/// </summary>
public class SdkSys
{
    static SdkSys instance;
    public static SdkSys Instance { get { return instance; } }

    /// <summary>
    /// 发起付费的位置（随订单报给SDK）。
    /// </summary>
    public enum SDKPosition
    {
        /// <summary>
        /// These numbers are sent to the SDK as the origin of the purchase.
        /// </summary>
        levelWindow = 1,
        noMoney = 2,
        roleWindow = 3,
        push = 4,
    }

    public SdkSys()
    {
        instance = this;
    }

    /// <summary>
    /// Returns the enum's number, so push gives 4.
    /// </summary>
    public static int GetSDKPosition(SDKPosition pos)
    {
        return (int)pos;
    }

    /// <summary>
    /// 弹出计费点的支付。
    /// </summary>
    public void RequestPop(int payPoint, int sdkPosition, int levelId, int extra = 0)
    {
        // payPoint is captured so BuyMgr learns which pay point the result belongs to. paid comes
        // from the SDK callback.
        PaySdk.Billing.Pay(payPoint, sdkPosition, levelId, paid => BuyMgr.Instance.OnPayResult(payPoint, paid));
    }

    /// <summary>
    /// 推送礼包：Goods表里push为该名的商品，没有则不推送。
    /// </summary>
    public void RequestPush(string pushName, int levelId)
    {
        // The push name is looked up in BuyMgr, and a name with no match sends nothing.
        Goods goods = BuyMgr.Instance.GetPushGoods(pushName);
        if (goods != null)
            RequestPop(goods.payPoint, GetSDKPosition(SDKPosition.push), levelId);
    }

    /// <summary>
    /// 渠道数据：计费SDK的替身没有渠道数据，不用请求。
    /// </summary>
    public void RequestSdkData()
    {
    }
}
