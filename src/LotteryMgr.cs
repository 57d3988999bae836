/*
 * Opens treasure boxes for diamonds. The lottery UI shows each box's price from the Goods table
 * and binds its buttons to Draw. Draw charges the price, rolls the box's drop table once per item
 * the box gives, adds the goods and shows them. When diamonds are short, it opens a payment
 * request instead.
 */
using System.Collections.Generic;

/// <summary>
/// 宝箱抽奖：白银和黄金宝箱，各按自己的掉落表开出物品；抽奖界面（UILottery）用钻石开宝箱。
/// </summary>
public class LotteryMgr
{
    private static LotteryMgr instance;

    /// <summary>
    /// Created on first access.
    /// </summary>
    public static LotteryMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LotteryMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 宝箱类型（Lottery表的boxtype）。
    /// </summary>
    public enum rewardType
    {
        Silver = 1,
        Gold = 2,
    }

    /// <summary>
    /// 白银、黄金抽奖的商品ID（Goods表：价格和钻石单位）。
    /// </summary>
    public const int SilverGoodsID = 71;
    public const int GoldGoodsID = 72;

    /// <summary>
    /// 宝箱的掉落表ID和开出的物品个数。
    /// </summary>
    private static readonly Dictionary<rewardType, int[]> boxes = new Dictionary<rewardType, int[]>
    {
        { rewardType.Silver, new int[] { 140001, 1 } },
        { rewardType.Gold, new int[] { 140002, 3 } },
    };

    private UILottery lottery;

    /// <summary>
    /// 开一个宝箱：从它的掉落表里随机开出物品（不发放）。
    /// </summary>
    public GoodsFactory.GoodsStandard[] TransTheResults(rewardType type)
    {
        // Silver gets one roll of its drop table and gold gets three; each slot is filled by a
        // separate GetDropGoods call.
        int[] box = boxes[type];
        DropConfig config = DataCenter.Instance.DropConfigDB[box[0]];
        GoodsFactory.GoodsStandard[] goods = new GoodsFactory.GoodsStandard[box[1]];
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i] = DropMgr.GetDropGoods(config);
        }
        return goods;
    }

    public void LoadUI()
    {
        // Ignored while a lottery UI is held; CloseSelf clears it so the UI can open again.
        if (lottery != null) return;
        UIManager.Instance.LoadUI("UI/Prefab/Lottery", OnLoadLottery);
    }

    private void OnLoadLottery(UIBase obj)
    {
        lottery = obj as UILottery;
        lottery.lblSilver.text = DataCenter.Instance.GoodsDB[SilverGoodsID].price.ToString();
        lottery.lblGold.text = DataCenter.Instance.GoodsDB[GoldGoodsID].price.ToString();
        // Each lambda fixes its button to one goods id and box type.
        UIEventListener.Get(lottery.btnDrawSilver).onClick = go => Draw(SilverGoodsID, rewardType.Silver);
        UIEventListener.Get(lottery.btnDrawGold).onClick = go => Draw(GoldGoodsID, rewardType.Gold);
        UIEventListener.Get(lottery.transform.Find("btnClose").gameObject).onClick = go => CloseSelf();
    }

    /// <summary>
    /// 付钻石开宝箱，发放并显示开出的物品；钻石不够时请求支付。
    /// </summary>
    private void Draw(int goodsId, rewardType type)
    {
        int price = DataCenter.Instance.GoodsDB[goodsId].price;
        // Diamonds are taken before rolling, and the goods are added before the reward screen
        // opens.
        if (CurrencyMgr.Instance.CanCostDiamond(price))
        {
            CurrencyMgr.Instance.UseDiamond(price);
            GoodsFactory.GoodsStandard[] goods = TransTheResults(type);
            GoodsFactory.AddGoods(goods);
            UIRewardMgr.Instance.LoadUIByReward(goods, null);
        }
        else
        {
            // When diamonds are short, nothing is charged or rolled. The payment request uses the
            // noMoney position and the current story level.
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29),
                                      SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney),
                                      LevelPatternMgr.Instance.GetNormalLevelID());
        }
    }

    public void CloseSelf()
    {
        if (lottery != null)
        {
            lottery.Close(20);
            lottery = null;
        }
    }
}
