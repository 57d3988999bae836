/// <summary>
/// 购买：金币钻石商品直接扣钱发货，AD商品通过SDK付费（Push）。成功后广播MSG_CONSUME_UPDATE(true)
/// 和MSG_BUY_CALLBACK(商品id, true)；SDK未付费广播MSG_BUY_CALLBACK(商品id, false)。
/// </summary>
public class BuyMgr
{
    /// <summary>
    /// Buy picks the payment by the goods' unit: AD goods go straight to the SDK through Push, and
    /// gold and diamond goods are paid from CurrencyMgr and delivered at once. When the balance is
    /// short, gold and diamond goods show a tip and push a gift through the SDK instead. The SDK
    /// answer comes back through OnPayResult, which finds the goods by pay point and either
    /// delivers it or reports failure. Goods rows come from DataCenter by id, and from SQLite
    /// queries by pay point or push name.
    /// </summary>
    static BuyMgr instance;
    public static BuyMgr Instance { get { return instance; } }

    public BuyMgr()
    {
        instance = this;
    }

    public Goods GetGoodsData(int goodsId)
    {
        return DataCenter.Instance.GoodsDB[goodsId];
    }

    /// <summary>
    /// 商品在SDK里的计费点。
    /// </summary>
    public int GetTruePayPoint(int goodsId)
    {
        return GetGoodsData(goodsId).payPoint;
    }

    /// <summary>
    /// 按商品的单位和价格购买；钱不够时提示并通过SDK推送礼包pushGift（0为按单位的29元礼包）。
    /// </summary>
    public void Buy(int goodsId, int sdkPosition, int pushGift = 0)
    {
        Goods goods = GetGoodsData(goodsId);
        // A unit that matches none of the three branches is ignored without any message.
        if (goods.unit == (int)GoodsFactory.UnitList.AD)
        {
            Push(goodsId, sdkPosition);
        }
        else if (goods.unit == (int)GoodsFactory.UnitList.GOLD)
        {
            if (CurrencyMgr.Instance.CanCostGold(goods.price))
            {
                CurrencyMgr.Instance.UseGold(goods.price);
                Deliver(goods);
            }
            else
            {
                TipMgr.Instance.setTipInfo("金币不足");
                // With pushGift 0, a short gold balance pushes goods 52 (GameGoodsID.Gold29); Push
                // turns that goods id into its pay point.
                Push(pushGift != 0 ? pushGift : GameGoodsID.Gold29, sdkPosition);
            }
        }
        else if (goods.unit == (int)GoodsFactory.UnitList.JEWEL)
        {
            if (CurrencyMgr.Instance.CanCostDiamond(goods.price))
            {
                CurrencyMgr.Instance.UseDiamond(goods.price);
                Deliver(goods);
            }
            else
            {
                TipMgr.Instance.setTipInfo("钻石不足");
                Push(pushGift != 0 ? pushGift : GameGoodsID.Diamond29, sdkPosition);
            }
        }
    }

    /// <summary>
    /// 通过SDK付费购买商品。
    /// </summary>
    public void Push(int goodsId, int sdkPosition)
    {
        SdkSys.Instance.RequestPop(GetTruePayPoint(goodsId), sdkPosition, LevelPatternMgr.Instance.GetNormalLevelID());
    }

    /// <summary>
    /// SDK的付费结果（SdkSys调用）。
    /// </summary>
    public void OnPayResult(int payPoint, bool paid)
    {
        // Takes the first row with this pay point, so pay points need to be unique across the
        // Goods table.
        Goods goods = Query("SELECT * FROM " + Goods.tableName + " WHERE payPoint = ?", payPoint);
        if (paid)
            Deliver(goods);
        else
            Messenger.Broadcast<int, bool>("MSG_BUY_CALLBACK", goods.id, false);
    }

    /// <summary>
    /// 推送礼包名对应的商品，没有为null。
    /// </summary>
    public Goods GetPushGoods(string pushName)
    {
        return Query("SELECT * FROM " + Goods.tableName + " WHERE push = ?", pushName);
    }

    void Deliver(Goods goods)
    {
        // Items are granted before the broadcasts, so listeners read the updated balances and
        // inventories.
        GoodsFactory.AddGoods(GoodsFactory.GetCostGoods(goods.goods));
        Messenger.Broadcast<bool>("MSG_CONSUME_UPDATE", true);
        Messenger.Broadcast<int, bool>("MSG_BUY_CALLBACK", goods.id, true);
    }

    static Goods Query(string sql, object arg)
    {
        bool exists;
        return SqliteMgr.Instance.sqlite.QueryFirstRecord<Goods>(out exists, sql, arg);
    }
}
