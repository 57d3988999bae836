/// <summary>
/// 武器表。
/// </summary>
public class WeaponConfig
{
    public static string tableName = "Weapon";
    public int id { get; set; }
    public int goodsId { get; set; }
    public int pushGift { get; set; }
    public string weaponModel { get; set; }
    public string weaponName { get; set; }
    public int weaponOrder { get; set; }
    public string weaponPic { get; set; }
    public string weaponPieces { get; set; }
    public int weaponType { get; set; }
}
