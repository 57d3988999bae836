/*
 * Plays the lucky-draw screen and the box panel against a server started for each test. FixedSlot
 * steers the server's jackpot draw, and results are read from the reward window. The first tab
 * costs keys (item 5001), while the second tab and the box panel cost diamonds. Each draw's reward
 * lines are checked against the slot label or the box's DropConfig, and the diamond balance
 * against the cost plus any diamonds won. Other tests cover the seven-day challenge window, a
 * stopped or closed server, and the local weighted draw.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static GameHost;

/// <summary>
/// The lucky-draw screen (UIGambleMgr: the server draw and the local draw) and the box panel
/// (UILottery through LotteryMgr), against the server stand-in.
/// </summary>
public class GambleTests : ServerTests
{
    /// <summary>The server's next draws land on this 0-based jackpot slot.</summary>
    class FixedSlot : System.Random
    {
        public int slot;
        /// <summary>
        /// Ignores maxValue, so every draw from this generator lands on slot; it must be set before
        /// the tap that draws.
        /// </summary>
        public override int Next(int maxValue) { return slot; }
    }

    /// <summary>The lines of the open reward window, as "name*count" (the slots' format).</summary>
    static string[] RewardLines()
    {
        // Gives one line per child of the reward grid, in grid order.
        return View("Reward").transform.Find("grid").Cast<Transform>().Select(t =>
            Text(t, "name") + "*" + Text(t, "num")).ToArray();
    }

    static string Line(GoodsFactory.GoodsStandard goods)
    {
        // Uses the same number formatting as the slot labels, so box lines can be compared with
        // them as strings.
        return GoodsFactory.GetGoodsName(goods) + "*" + ConstStringTable.GetNumIntern(goods.Number);
    }

    /// <summary>The goods a box of that type can give (its DropConfig).</summary>
    static string[] BoxLines(int boxId)
    {
        DropConfig c = DataCenter.Instance.DropConfigDB[boxId];
        // Joins the drop row's five type,id,num column triples into one goods string and parses
        // it.
        return GoodsFactory.GetCostGoods(string.Join(";", c.type1 + "," + c.id1 + "," + c.num1, c.type2 + "," + c.id2 + "," + c.num2,
            c.type3 + "," + c.id3 + "," + c.num3, c.type4 + "," + c.id4 + "," + c.num4, c.type5 + "," + c.id5 + "," + c.num5)).Select(Line).ToArray();
    }

    static int DiamondsIn(string[] lines)
    {
        // Substring(3) skips the two-character currency name and the star, leaving the count.
        return lines.Where(l => l.StartsWith("钻石*")).Sum(l => int.Parse(l.Substring(3)));
    }

    static string Saved(GoodsFactory.Types key)
    {
        return LocalStorageMgr.Instance.GetLocalData<StorageModel>(key).SaveValue;
    }

    /// <summary>The board's backdrop and every slot's picture load.</summary>
    static bool Pictured(UIGamble gamble)
    {
        return gamble.bgTxt.mainTexture != null && gamble.items.All(i => i.transform.Find("Texture").GetComponent<UITexture>().mainTexture != null);
    }

    UIGamble OpenGamble()
    {
        UIGambleMgr.Instance.LoadUI(null, null);
        UIGamble gamble = View("Gamble").GetComponent<UIGamble>();
        // OpenGamble returns only after the first slot label has been filled from the server's
        // draw data.
        Wait(() => Text(gamble.items[0], "Label") == "金币*500");
        return gamble;
    }

    [Fact]
    public void LuckyDraw()
    {
        ItemMgr.Instance.AddItem(5001, 3);
        CurrencyMgr.Instance.AddDiamond(600);
        UIGamble gamble = OpenGamble();
        // A second LoadUI reuses the open screen rather than adding another one.
        UIGambleMgr.Instance.LoadUI(null, null);
        Assert.Equal(1, CountViews("Gamble"));
        Assert.Equal("AK47*1", Text(gamble.items[6], "Label"));
        Assert.True(Pictured(gamble));
        Assert.Equal("拥有：3", gamble.lblKeyCount.text);
        // The dot on the start button shows while keys remain.
        Assert.True(gamble.btnStart.transform.Find("dot").gameObject.activeSelf);

        // Key 1 wins slot 4, a real-world prize: not stored; its reward window, then the phone form.
        int gold = CurrencyMgr.Instance.Gold;
        // Index 3 is the fourth slot, since slots are numbered from 0.
        server.random = new FixedSlot { slot = 3 };
        Click(gamble.btnStart);
        Wait(() => View("Reward") != null);
        Assert.Equal(gamble.items[3].transform.Find("effect").gameObject, GambleEffect.lastEffect);
        // Once the draw finishes, both the win effect and the click blocker are off.
        Assert.False(GambleEffect.lastEffect.activeSelf || gamble.forbidClick.activeSelf);
        Assert.Equal(new[] { Text(gamble.items[3], "Label") }, RewardLines());
        Assert.Equal("拥有：2", gamble.lblKeyCount.text);
        Assert.Equal("1", Saved(GoodsFactory.Types.TFire_GambleTimes));
        Assert.Equal(2, ItemMgr.Instance.GetItemNum(5001));
        // This prize changes neither gold nor diamonds.
        Assert.Equal(new[] { gold, 600 }, new[] { CurrencyMgr.Instance.Gold, CurrencyMgr.Instance.Diamond });
        Click("Reward/btnClose");
        Wait(() => View("Phone") != null);

        // Key 2 wins the gun (slot 7): new, it is given and shown as itself.
        server.random = new FixedSlot { slot = 6 };
        Click(gamble.btnStart);
        Wait(() => View("Reward") != null);
        Assert.True(GunMgr.Instance.HaveGun(1102));
        Assert.Equal(new[] { "AK47*1" }, RewardLines());
        // A new gun is given as itself, with no diamonds added.
        Assert.Equal(600, CurrencyMgr.Instance.Diamond);
        UIRewardMgr.Instance.CloseSelf();
        // Key 3 wins it again: owned, its repeat reward is given and shown.
        Click(gamble.btnStart);
        Wait(() => View("Reward") != null);
        Assert.Equal(new[] { "钻石*100" }, RewardLines());
        // The repeat win pays 100 diamonds, so 600 becomes 700.
        Assert.Equal(700, CurrencyMgr.Instance.Diamond);
        Assert.Equal("拥有：0", gamble.lblKeyCount.text);
        Assert.False(gamble.btnStart.transform.Find("dot").gameObject.activeSelf);
        Assert.Equal("3", Saved(GoodsFactory.Types.TFire_GambleTimes));
        UIRewardMgr.Instance.CloseSelf();

        // No key left: start goes to the seven-day challenge and records its first day.
        Click(gamble.btnStart);
        Assert.NotNull(View("ActiveChallenge"));
        // The challenge's first day is stored as the server's date in yyyyMMdd form.
        Assert.Equal(UnGfx.ConvertIntDateTime(server.Now).ToString("yyyyMMdd"), Saved(GoodsFactory.Types.TFire_SevenDayStartTime));
        UIActiveChallengeMgr.Instance.CloseSelf();

        // Tab 2: the Lottery rows; 500 diamonds draw one by weight and stop the marquee on its tab.
        Click(gamble.activeTwo);
        Assert.True(gamble.gambleTwo.activeSelf && !gamble.gambleOne.activeSelf);
        Assert.Equal(new[] { "金币*1000", "钻石*50", "技能点*3", "白银宝箱*1", "强化石*5", "金币*3000", "黄金宝箱*1", "M249*1" },
            gamble.items.Select(i => Text(i, "Label")));
        Assert.True(Pictured(gamble));
        Click(gamble.btnGambleTwoStart);
        Wait(() => View("Reward") != null);
        // The drawn tab is found from the slot that holds the last effect. Tabs count from 1 and
        // slots from 0.
        int tab = Array.FindIndex(gamble.items, i => i.transform.Find("effect").gameObject == GambleEffect.lastEffect) + 1;
        Lottery row = DataCenter.Instance.LotteryDB.Query("select * from Lottery where activeType = 1 and activeTab = " + tab).Single();
        string[] lines = RewardLines();
        // A box row's reward must be among its drop's goods, whose drop id is 140000 plus boxtype.
        // A plain row rewards exactly its slot label.
        Assert.Subset(row.boxtype > 0 ? BoxLines(140000 + row.boxtype).ToHashSet() : new[] { Text(gamble.items[tab - 1], "Label") }.ToHashSet(), lines.ToHashSet());
        // 700 minus the 500 cost leaves 200, plus any diamonds the reward held.
        Assert.Equal(200 + DiamondsIn(lines), CurrencyMgr.Instance.Diamond);
        UIRewardMgr.Instance.CloseSelf();

        // Short of diamonds: the SDK is asked, answers unpaid, nothing changes.
        int diamonds = CurrencyMgr.Instance.Diamond;
        Click(gamble.btnGambleTwoStart);
        // These frames give the SDK's unpaid answer time to arrive before the checks that nothing
        // changed.
        Engine.Frames(60);
        Assert.Equal(diamonds, CurrencyMgr.Instance.Diamond);
        Assert.Null(View("Reward"));
        Assert.False(gamble.forbidClick.activeSelf);

        // Return closes the screen and shows the main menu.
        Click(gamble.top, "btnReturn");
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
        // Six days back is still inside the seven-day window, so the challenge opens and the
        // stored start is left as it is.
        start.SaveValue = today.AddDays(-6).ToString("yyyyMMdd");
        Click(gamble.btnTurn);
        Assert.NotNull(View("ActiveChallenge"));
        Assert.Equal(today.AddDays(-6).ToString("yyyyMMdd"), start.SaveValue);
        UIActiveChallengeMgr.Instance.CloseSelf();

        start.SaveValue = today.AddDays(-7).ToString("yyyyMMdd");
        Click(gamble.btnTurn);
        Assert.Null(View("ActiveChallenge"));
        Assert.Equal("等待下次活动开启", Text("Tip/content"));
        // Seven days back has expired, so a tip shows and the stored start is reset to -1.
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
        // Frames, then real time, then more frames give the failed request time to report back
        // before the checks run.
        Thread.Sleep(200);
        Engine.Frames(60);
        // A failed draw keeps the key, stops the effect and lifts the click blocker.
        Assert.Equal(1, ItemMgr.Instance.GetItemNum(5001));
        Assert.False(GambleEffect.isRun || gamble.forbidClick.activeSelf);
        Assert.Null(View("Reward"));
    }

    [Fact]
    public void ClosedServerDrawIsAskedForOnceATap()
    {
        int replies = 0;
        Net.HttpHelper.HH.AddListener(tf.CSCmdType.CS_GET_ACTIVEINFO_RES, msg => replies++);
        // With lotteryState 1 the server's draw info leaves the slots empty.
        server.lotteryState = 1;
        UIGambleMgr.Instance.LoadUI(null, null);
        UIGamble gamble = View("Gamble").GetComponent<UIGamble>();
        Wait(() => replies == 1);
        // Extra real time and frames show that the screen does not ask again on its own; only one
        // reply arrives.
        Thread.Sleep(200);
        Engine.Frames(30);
        Assert.Equal(1, replies);
        Assert.Equal("", Text(gamble.items[0], "Label"));

        server.lotteryState = 2;
        // Tapping the first tab asks again, and with state 2 the slots fill.
        Click(gamble.activeOne);
        Wait(() => Text(gamble.items[0], "Label") == "金币*500");
    }

    [Fact]
    public void LocalDrawPicksRowsByWeight()
    {
        OpenGamble();
        int[] counts = new int[9];
        // Runs 2000 local draws; dividing each tab's count by 20 turns it into a percentage.
        for (int i = 0; i < 2000; i++)
            counts[UIGambleMgr.Instance.GetGambleResult(Gamble.LocalActiveType).activeTab]++;
        // Index 0 is unused and the eight weights sum to 100, so each tab's percentage must fall
        // within 4 points of its weight.
        int[] weights = { 0, 30, 10, 20, 15, 10, 10, 4, 1 };
        for (int tab = 1; tab <= 8; tab++)
            Assert.InRange(counts[tab] / 20.0, weights[tab] - 4, weights[tab] + 4);
        // An unknown active type draws nothing.
        Assert.Null(UIGambleMgr.Instance.GetGambleResult(99));
    }

    [Fact]
    public void LotteryPanel()
    {
        CurrencyMgr.Instance.AddDiamond(150);
        LotteryMgr.Instance.LoadUI();
        UILottery lottery = View("Lottery").GetComponent<UILottery>();
        // The silver draw costs 100 and the gold draw 300.
        Assert.Equal("100", lottery.lblSilver.text);
        Assert.Equal("300", lottery.lblGold.text);

        Click(lottery.btnDrawSilver);
        string[] lines = RewardLines();
        Assert.Single(lines);
        // The single reward line comes from the goods of drop 140001.
        Assert.Contains(lines[0], BoxLines(140001));
        // 150 minus the 100 silver cost leaves 50, plus any diamonds won.
        Assert.Equal(50 + DiamondsIn(lines), CurrencyMgr.Instance.Diamond);
        UIRewardMgr.Instance.CloseSelf();

        int diamonds = CurrencyMgr.Instance.Diamond;
        Click(lottery.btnDrawGold);
        // The gold draw then changes nothing and opens no reward window.
        Assert.Equal(diamonds, CurrencyMgr.Instance.Diamond);
        Assert.Null(View("Reward"));
    }
}
