using Xunit;
using static GameHost;

/// <summary>The phone form of a real-world prize (LevelRewardActionMgr) against the server stand-in.</summary>
public class PhoneTests : ServerTests
{

    [Fact]
    public void CommitUploadsThePhoneAndRaisesGetAwardSuc()
    {
        int awarded = 0;
        LevelRewardActionMgr.GetAwardSuc += () => awarded++;
        GoodsFactory.GoodsStandard prize = new GoodsFactory.GoodsStandard { GoodsID = 6001, GoodsType = GoodsFactory.Types.TFire_TrueItem, Number = 1 };
        LevelRewardActionMgr.Instance.LoadPhoneUI(prize, 10, GameServer.LotteryId, "抽奖活动");
        LevelRewardActionMgr.Instance.LoadPhoneUI(prize, 10, GameServer.LotteryId, "抽奖活动");
        Assert.Equal(1, CountViews("Phone"));
        Assert.Equal("抽奖活动", Text("Phone/lblTitle"));

        // Nothing typed: the server refuses, a net tip shows its code.
        Click("Phone/btnCommit");
        Wait(() => View("Tip") != null);
        Assert.Equal("网络异常，错误码：1", Text("Tip/content"));
        Assert.Equal(0, awarded);

        View("Phone/inputPhone").GetComponent<UIInput>().value = "13800138000";
        View("Phone/inputAddress").GetComponent<UIInput>().value = "北京市海淀区";
        Click("Phone/btnCommit");
        Wait(() => awarded == 1);

        // No reply (the server is gone): the net tip, the form stays, no award.
        server.Stop();
        Click("Phone/btnCommit");
        Wait(() => View("Tip") != null && Text("Tip/content") == "网络异常，错误码：-1");
        Assert.NotNull(View("Phone"));
        Assert.Equal(1, awarded);

        LevelRewardActionMgr.Instance.ClosePhone();
        LevelRewardActionMgr.Instance.ClosePhone();
        Assert.Null(View("Phone"));
    }
}
