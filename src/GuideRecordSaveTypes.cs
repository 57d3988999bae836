/// <summary>
/// 指引记录的键。
/// </summary>
public enum GuideRecordSaveTypes
{
    /// <summary>
    /// Enum order sets the underlying values: GUIDE_Step is 0 and each later key is one higher.
    /// </summary>
    GUIDE_Step,
    GUIDE_BuyGun,
    GUIDE_STRENGTH,
    GUIDE_ChangGun,
    GUIDE_RisingGun,
    GUIDE_ChangClicp,
    GUIDE_UseMedicalKit,
    GUIDE_TrriggerVehicler,
    RoleSkillTimes,
}
