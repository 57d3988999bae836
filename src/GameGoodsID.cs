/// <summary>
/// 代码里直接用到的商品id（Goods表）。
/// </summary>
public static class GameGoodsID
{
    /// <summary>天赋直接升满</summary>
    public const int MaxSkill = 51;
    /// <summary>29元金币礼包</summary>
    public const int Gold29 = 52;
    /// <summary>29元钻石礼包</summary>
    public const int Diamond29 = 53;
}
