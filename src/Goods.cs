/// <summary>
/// 商品表：价格和货币单位（GoodsFactory.UnitList）。
/// </summary>
public class Goods
{
    public static string tableName = "Goods";
    public int id { get; set; }
    public int price { get; set; }
    public int unit { get; set; }
}
