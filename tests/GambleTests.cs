using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The lucky-draw screen (UIGambleMgr: the server draw and the local draw) and the box panel
/// (UILottery through LotteryMgr), against the server stand-in.
/// </summary>
public class GambleTests : IDisposable
{
    readonly GameServer server = GameServer.StartOnFreePort();

    public GambleTests()
    {
        GameHost.Start();
        PlayerPrefs.SetString("ServerUrl", server.Url);
        GameHost.Restart();
    }

    public void Dispose()
    {
        UIGambleMgr.Instance.CloseSelf();
        server.Stop();
    }

    /// <summary>The server's next draws land on this 0-based jackpot slot.</summary>
    class FixedSlot : System.Random
    {
        public int slot;
        public override int Next(int maxValue) { return slot; }
    }

    void NextDrawSlot(int slot)
    {
        typeof(GameServer).GetField("random", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(server, new FixedSlot { slot = slot });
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

    static GameObject View(string name)
    {
        return GameObject.Find("Client/UI Root/" + name);
    }

    static void Click(GameObject go)
    {
        UICamera.Notify(go, "OnClick", null);
    }

    static string Label(Component slot)
    {
        return slot.transform.Find("Label").GetComponent<UILabel>().text;
    }

    /// <summary>The lines of the open reward window, as "name*count" (the slots' format).</summary>
    static string[] RewardLines()
    {
        return View("Reward").transform.Find("grid").Cast<Transform>().Select(t =>
            t.Find("name").GetComponent<UILabel>().text + "*" + t.Find("num").GetComponent<UILabel>().text).ToArray();
    }

    static string Line(GoodsFactory.GoodsStandard goods)
    {
        return GoodsFactory.GetGoodsName(goods) + "*" + ConstStringTable.GetNumIntern(goods.Number);
    }

    /// <summary>The goods a box of that type can give (its DropConfig).</summary>
    static string[] BoxLines(int boxId)
    {
        DropConfig c = DataCenter.Instance.DropConfigDB[boxId];
        return GoodsFactory.GetCostGoods(string.Join(";", c.type1 + "," + c.id1 + "," + c.num1, c.type2 + "," + c.id2 + "," + c.num2,
            c.type3 + "," + c.id3 + "," + c.num3, c.type4 + "," + c.id4 + "," + c.num4, c.type5 + "," + c.id5 + "," + c.num5)).Select(Line).ToArray();
    }

    static int DiamondsIn(string[] lines)
    {
        return lines.Where(l => l.StartsWith("钻石*")).Sum(l => int.Parse(l.Substring(3)));
    }

    static string Saved(GoodsFactory.Types key)
    {
        return LocalStorageMgr.Instance.GetLocalData<StorageModel>(key).SaveValue;
    }

    UIGamble OpenGamble()
    {
        UIGambleMgr.Instance.LoadUI(null, null);
        UIGamble gamble = View("Gamble").GetComponent<UIGamble>();
        Wait(() => Label(gamble.items[0]) == "金币*500");
        return gamble;
    }

    [Fact]
    public void LuckyDraw()
    {
        ItemMgr.Instance.AddItem(5001, 2);
        CurrencyMgr.Instance.AddDiamond(600);
        UIGamble gamble = OpenGamble();
        UIGambleMgr.Instance.LoadUI(null, null);
        Assert.Single(GameObject.Find("Client/UI Root").transform.Cast<Transform>(), t => t.name == "Gamble");
        Assert.Equal("AK47*1", Label(gamble.items[6]));
        Assert.Equal("拥有：2", gamble.lblKeyCount.text);
        Assert.True(gamble.btnStart.transform.Find("dot").gameObject.activeSelf);

        // Key 1 wins slot 4, a real-world prize: not stored; its reward window, then the phone form.
        int gold = CurrencyMgr.Instance.Gold;
        NextDrawSlot(3);
        Click(gamble.btnStart);
        Wait(() => View("Reward") != null);
        Assert.Equal(gamble.items[3].transform.Find("effect").gameObject, GambleEffect.lastEffect);
        Assert.False(GambleEffect.lastEffect.activeSelf || gamble.forbidClick.activeSelf);
        Assert.Equal(new[] { Label(gamble.items[3]) }, RewardLines());
        Assert.Equal("拥有：1", gamble.lblKeyCount.text);
        Assert.Equal("1", Saved(GoodsFactory.Types.TFire_GambleTimes));
        Assert.Equal(1, ItemMgr.Instance.GetItemNum(5001));
        Assert.Equal(new[] { gold, 600 }, new[] { CurrencyMgr.Instance.Gold, CurrencyMgr.Instance.Diamond });
        Click(View("Reward").transform.Find("btnClose").gameObject);
        Wait(() => View("Phone") != null);
        View("Phone").transform.Find("inputPhone").GetComponent<UIInput>().value = "13800000000";
        Click(View("Phone").transform.Find("btnCommit").gameObject);
        Wait(() => View("Phone") == null);

        // Key 2 wins the gun (slot 7): it is added, and being owned it shows its repeat reward.
        NextDrawSlot(6);
        Click(gamble.btnStart);
        Wait(() => View("Reward") != null);
        Assert.True(GunMgr.Instance.HaveGun(1102));
        Assert.Equal(new[] { "钻石*100" }, RewardLines());
        Assert.Equal("拥有：0", gamble.lblKeyCount.text);
        Assert.False(gamble.btnStart.transform.Find("dot").gameObject.activeSelf);
        Assert.Equal("2", Saved(GoodsFactory.Types.TFire_GambleTimes));
        UIRewardMgr.Instance.CloseSelf();

        // No key left: start goes to the seven-day challenge and records its first day.
        Click(gamble.btnStart);
        Assert.NotNull(View("ActiveChallenge"));
        Assert.Equal(UnGfx.ConvertIntDateTime(server.Now).ToString("yyyyMMdd"), Saved(GoodsFactory.Types.TFire_SevenDayStartTime));
        UIActiveChallengeMgr.Instance.CloseSelf();

        // Tab 2: the Lottery rows; 500 diamonds draw one by weight and stop the marquee on its tab.
        Click(gamble.activeTwo);
        Assert.True(gamble.gambleTwo.activeSelf && !gamble.gambleOne.activeSelf);
        Assert.Equal(new[] { "金币*1000", "钻石*50", "技能点*3", "白银宝箱*1", "强化石*5", "金币*3000", "黄金宝箱*1", "M249*1" },
            gamble.items.Select(Label));
        Click(gamble.btnGambleTwoStart);
        Wait(() => View("Reward") != null);
        int tab = Array.FindIndex(gamble.items, i => i.transform.Find("effect").gameObject == GambleEffect.lastEffect) + 1;
        Lottery row = DataCenter.Instance.LotteryDB.Query("select * from Lottery where activeType = 1 and activeTab = " + tab).Single();
        string[] lines = RewardLines();
        Assert.Subset(row.boxtype > 0 ? BoxLines(140000 + row.boxtype).ToHashSet() : new[] { Label(gamble.items[tab - 1]) }.ToHashSet(), lines.ToHashSet());
        Assert.Equal(100 + DiamondsIn(lines), CurrencyMgr.Instance.Diamond);
        Assert.Contains("lottery:game_item", DataStatistics.events);
        UIRewardMgr.Instance.CloseSelf();

        // Short of diamonds: the SDK is asked, answers unpaid, nothing changes.
        int diamonds = CurrencyMgr.Instance.Diamond;
        Click(gamble.btnGambleTwoStart);
        Engine.Frames(60);
        Assert.Equal(diamonds, CurrencyMgr.Instance.Diamond);
        Assert.Null(View("Reward"));
        Assert.False(gamble.forbidClick.activeSelf);

        // Return closes the screen and shows the main menu.
        Click(gamble.top.transform.Find("btnReturn").gameObject);
        Assert.Null(View("Gamble"));
        Assert.NotNull(View("MainMenu"));
        Assert.False(UIGambleMgr.Instance.GetIsExist());
    }

    [Fact]
    public void SevenDayChallengeOpensForSevenDaysThenWaits()
    {
        UIGamble gamble = OpenGamble();
        StorageModel start = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime);
        DateTime today = UnGfx.ConvertIntDateTime(server.Now);
        start.SaveValue = today.AddDays(-6).ToString("yyyyMMdd");
        Click(gamble.btnTurn);
        Assert.NotNull(View("ActiveChallenge"));
        Assert.Equal(today.AddDays(-6).ToString("yyyyMMdd"), start.SaveValue);
        UIActiveChallengeMgr.Instance.CloseSelf();

        start.SaveValue = today.AddDays(-7).ToString("yyyyMMdd");
        Click(gamble.btnTurn);
        Assert.Null(View("ActiveChallenge"));
        Assert.Equal("等待下次活动开启", View("Tip").transform.Find("content").GetComponent<UILabel>().text);
        Assert.Equal("-1", Saved(GoodsFactory.Types.TFire_SevenDayStartTime));
    }

    [Fact]
    public void FailedServerDrawUsesNoKey()
    {
        ItemMgr.Instance.AddItem(5001, 1);
        UIGamble gamble = OpenGamble();
        server.Stop();
        Click(gamble.btnStart);
        Engine.Frames(60);
        Thread.Sleep(200);
        Engine.Frames(60);
        Assert.Equal(1, ItemMgr.Instance.GetItemNum(5001));
        Assert.False(GambleEffect.isRun || gamble.forbidClick.activeSelf);
        Assert.Null(View("Reward"));
    }

    [Fact]
    public void LocalDrawPicksRowsByWeight()
    {
        OpenGamble();
        int[] counts = new int[9];
        for (int i = 0; i < 2000; i++)
            counts[UIGambleMgr.Instance.GetGambleResult(Gamble.LocalActiveType).activeTab]++;
        int[] weights = { 0, 30, 10, 20, 15, 10, 10, 4, 1 };
        for (int tab = 1; tab <= 8; tab++)
            Assert.InRange(counts[tab] / 20.0, weights[tab] - 4, weights[tab] + 4);
        Assert.Null(UIGambleMgr.Instance.GetGambleResult(99));
    }

    [Fact]
    public void LotteryPanel()
    {
        CurrencyMgr.Instance.AddDiamond(150);
        int gold = CurrencyMgr.Instance.Gold;
        LotteryMgr.Instance.LoadUI();
        UILottery lottery = View("Lottery").GetComponent<UILottery>();
        Assert.Equal("100", lottery.lblSilver.text);
        Assert.Equal("300", lottery.lblGold.text);

        Click(lottery.btnDrawSilver);
        string[] lines = RewardLines();
        Assert.Single(lines);
        Assert.Contains(lines[0], BoxLines(140001));
        Assert.Equal(50 + DiamondsIn(lines), CurrencyMgr.Instance.Diamond);
        Assert.Equal(gold + (lines[0].StartsWith("金币*") ? int.Parse(lines[0].Substring(3)) : 0), CurrencyMgr.Instance.Gold);
        UIRewardMgr.Instance.CloseSelf();

        int diamonds = CurrencyMgr.Instance.Diamond;
        Click(lottery.btnDrawGold);
        Assert.Equal(diamonds, CurrencyMgr.Instance.Diamond);
        Assert.Null(View("Reward"));
    }
}
