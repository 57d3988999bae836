/*
 * Game modes with explicit int values. LevelTypeMgr casts them to int to index the LevelTypeAttr
 * table, so the values must keep matching its ids.
 */
namespace TFW
{
    /// <summary>
    /// 关卡类型（LevelAttr.levelType）。
    /// </summary>
    public enum LevelType
    {
        Level_Field_Type = 0,
        Level_Normal_Type = 1,
        Level_Endless_Type = 2,
        Level_Guard_Type = 3,
        Level_PVP_Type = 4,
        Level_Treasure_Type = 5,
        Level_Melee_type = 6,
        Level_Boss_type = 7,
        Level_GunKing_type = 8,
        Level_Weapon_Master = 9,
    }
}
