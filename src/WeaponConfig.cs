/// <summary>
/// 武器表：starter为新玩家自带的枪，onSale为0的枪不出售，maxLevel为满级，weaponModel是模型名。
/// </summary>
public class WeaponConfig
{
    public static string tableName = "Weapon";
    public int id { get; set; }
    /// <summary>
    /// Key into DataCenter.GoodsDB; UIRecommend reads the price and currency unit from that entry.
    /// </summary>
    public int goodsId { get; set; }
    public int pushGift { get; set; }
    public string weaponModel { get; set; }
    public string weaponName { get; set; }
    public int weaponOrder { get; set; }
    /// <summary>
    /// Resources path of the picture, which the recommend popup loads through UIHelper.SetTexture
    /// at 320 by 160.
    /// </summary>
    public string weaponPic { get; set; }
    public string weaponPieces { get; set; }
    public int weaponType { get; set; }
    public int starter { get; set; }
    public int onSale { get; set; }
    public int quality { get; set; }
    public int maxLevel { get; set; }
    public int combat { get; set; }
}
