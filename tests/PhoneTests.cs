using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The phone form of a real-world prize (LevelRewardActionMgr) against the server stand-in.</summary>
public class PhoneTests : IDisposable
{
    readonly GameServer server = GameServer.StartOnFreePort();

    public PhoneTests()
    {
        GameHost.Start();
        PlayerPrefs.SetString("ServerUrl", server.Url);
        GameHost.Restart();
    }

    public void Dispose()
    {
        server.Stop();
    }

    static void Wait(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Thread.Sleep(10);
            Engine.Frame();
        }
        Assert.True(condition());
    }

    static Transform Find(string path) { return GameObject.Find("Client/UI Root").transform.Find(path); }

    [Fact]
    public void CommitUploadsThePhoneAndRaisesGetAwardSuc()
    {
        int awarded = 0;
        Action onAward = () => awarded++;
        LevelRewardActionMgr.GetAwardSuc += onAward;
        try
        {
            GoodsFactory.GoodsStandard prize = new GoodsFactory.GoodsStandard { GoodsID = 6001, GoodsType = GoodsFactory.Types.TFire_TrueItem, Number = 1 };
            LevelRewardActionMgr.Instance.LoadPhoneUI(prize, 10, GameServer.LotteryId, "抽奖活动");
            LevelRewardActionMgr.Instance.LoadPhoneUI(prize, 10, GameServer.LotteryId, "抽奖活动");
            Assert.Single(GameObject.Find("Client/UI Root").GetComponentsInChildren<UIPhone>(true));
            Assert.Equal("抽奖活动", Find("Phone/lblTitle").GetComponent<UILabel>().text);

            UICamera.Notify(Find("Phone/btnCommit").gameObject, "OnClick", null);
            Wait(() => Find("Tip") != null);
            Assert.Equal("网络异常，错误码：1", Find("Tip/content").GetComponent<UILabel>().text);
            Assert.Equal(0, awarded);

            Find("Phone/inputPhone").GetComponent<UIInput>().value = "13800138000";
            Find("Phone/inputAddress").GetComponent<UIInput>().value = "北京市海淀区";
            UICamera.Notify(Find("Phone/btnCommit").gameObject, "OnClick", null);
            Wait(() => awarded == 1);

            LevelRewardActionMgr.Instance.ClosePhone();
            LevelRewardActionMgr.Instance.ClosePhone();
            Assert.False(Find("Phone").gameObject.activeSelf);
        }
        finally
        {
            LevelRewardActionMgr.GetAwardSuc -= onAward;
        }
    }
}
