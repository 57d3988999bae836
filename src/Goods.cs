/// <summary>
/// 商品表：价格和货币单位（GoodsFactory.UnitList），SDK计费点payPoint，
/// 买到的物品串goods（“类型,id,数量;...”），push是推送它的礼包名。
/// </summary>
public class Goods
{
    /// <summary>
    /// Row of the Goods table; tableName also builds BuyMgr's SQL, and unit holds a
    /// GoodsFactory.UnitList number.
    /// </summary>
    public static string tableName = "Goods";
    public int id { get; set; }
    public int price { get; set; }
    public int unit { get; set; }
    public int payPoint { get; set; }
    public string goods { get; set; }
    public string push { get; set; }
}
