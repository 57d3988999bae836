/// <summary>
/// 一把枪：武器表的一行；拥有后有UniqueID（未拥有为0）、等级和品质。
/// </summary>
public class GunData : ActorDataComp
{
    public WeaponConfig WeaponConfig;
    public int WeaponID;
    /// <summary>
    /// Stays 0 until GunMgr hands out an id; a nonzero value means owned.
    /// </summary>
    public int UniqueID;
    /// <summary>
    /// Multiplies WeaponConfig.combat in curCombatPower, so combat 120 at level 3 gives 360.
    /// </summary>
    public int WeaponLv;
    public int WeaponQualityGrade;

    public GunData(WeaponConfig config)
    {
        WeaponConfig = config;
        WeaponID = config.id;
        // New data starts at level 1 with the config's quality and is not owned.
        WeaponLv = 1;
        WeaponQualityGrade = config.quality;
    }

    /// <summary>
    /// 战斗力：武器的战斗力乘以等级。
    /// </summary>
    public int curCombatPower { get { return WeaponConfig.combat * WeaponLv; } }
}
