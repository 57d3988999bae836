/*
 * Checks that GuideModel reads guide rows by step and sub-step from the loaded config, and that
 * GuideRecordMgr counts guide events, matches parameters and keeps its values through a restart.
 */
using System;
using Xunit;

public class GuideTests
{
    [Fact]
    public void GuideRowsComeFromTheConfig()
    {
        GameHost.Start();
        GuideModel model = new GuideModel();
        GuideAttr row = Assert.Single(model.QueryGuideAttr(1, 2));
        Assert.Equal("选择一把枪", row.guideContent);
        Assert.Empty(model.QueryGuideAttr(1, 3));
        Assert.Equal(2, model.QueryGuideAttrSubstepCount(1));
        Assert.Equal(0, model.QueryGuideAttrSubstepCount(9));
    }

    [Fact]
    public void GuideRecordsCountAndSurviveANewRun()
    {
        GameHost.Start();
        GuideRecordMgr records = GuideRecordMgr.Instance;
        Assert.Equal(0, records.getGuideStep());
        records.SetGuideStep(3);
        records.SetGuideStep(5);
        records.AddBuyGunTimes(2);
        records.AddTriggerVehiclerTimes(1);
        records.AddTriggerVehiclerTimes(1);
        // A parameter such as GUIDE_BuyGun_2 matches only the exact count: true at 2, false once
        // it reaches 3.
        Assert.True(records.CheckParam("GUIDE_BuyGun_2"));
        records.AddBuyGunTimes(1);
        Assert.False(records.CheckParam("GUIDE_BuyGun_2"));
        Assert.True(records.CheckParam(""));
        // An unknown condition name throws instead of returning false.
        Assert.Throws<ArgumentException>(() => records.CheckCondition("GUIDE_Nothing", 1));

        GameHost.Restart();
        // After the restart the step is 5, vehicle triggers 2, and the buy-gun count no longer
        // equals 2.
        Assert.Equal(5, GuideRecordMgr.Instance.getGuideStep());
        Assert.Equal(2, GuideRecordMgr.Instance.getTriggerVehiclerTimes());
        Assert.Equal(0, GuideRecordMgr.Instance.getTriggerMedicalKitTimes());
        Assert.False(GuideRecordMgr.Instance.CheckCondition("GUIDE_BuyGun", 2));
    }
}
