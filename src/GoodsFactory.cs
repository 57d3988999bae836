/// <summary>
/// 物品工厂。
/// </summary>
public static class GoodsFactory
{
    /// <summary>
    /// 物品类型，也是本地存储的键。
    /// </summary>
    public enum Types
    {
        TFire_Gold,
        TFire_Diamond,
        TFire_Item,
        TFire_Gun,
        TFire_Role,
        TFire_TrueItem,
        TFire_ActiveCoolSummer,
        TFire_GuideData,
        TFire_SignDay,
        TFire_GambleTimes,
        TFire_SevenDayStartTime,
    }
}
