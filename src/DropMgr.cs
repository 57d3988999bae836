/// <summary>
/// 掉落：从掉落配置的五个物品里随机取一个。
/// </summary>
public class DropMgr
{
    /// <summary>
    /// Picks one of the five candidates with equal chance: Random.Range on ints excludes the upper
    /// bound 5, so it yields 0 to 4, and the default branch serves 4. The stored type number is
    /// cast straight to GoodsFactory.Types, so type 3 becomes TFire_Gun. The result is only
    /// returned, not granted.
    /// </summary>
    public static GoodsFactory.GoodsStandard GetDropGoods(DropConfig config)
    {
        GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                goods.GoodsType = (GoodsFactory.Types)config.type1;
                goods.GoodsID = config.id1;
                goods.Number = config.num1;
                break;
            case 1:
                goods.GoodsType = (GoodsFactory.Types)config.type2;
                goods.GoodsID = config.id2;
                goods.Number = config.num2;
                break;
            case 2:
                goods.GoodsType = (GoodsFactory.Types)config.type3;
                goods.GoodsID = config.id3;
                goods.Number = config.num3;
                break;
            case 3:
                goods.GoodsType = (GoodsFactory.Types)config.type4;
                goods.GoodsID = config.id4;
                goods.Number = config.num4;
                break;
            default:
                goods.GoodsType = (GoodsFactory.Types)config.type5;
                goods.GoodsID = config.id5;
                goods.Number = config.num5;
                break;
        }
        return goods;
    }
}
