using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHost;

/// <summary>The piece (sources) screen (UIPiece through PieceMgr) and the screens its rows open.</summary>
public class PieceTests : ServerTests
{
    int turns;

    static int Today { get { return int.Parse(DateTime.Now.ToString("yyyyMMdd")); } }

    /// <summary>The shown source rows, as "id difficulty title".</summary>
    static string[] Rows()
    {
        return View("Piece").transform.Find("scroll/grid").Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name != "Lottery")
            .Select(t => t.name + " " + Text(t, "difficulty") + " " + Text(t, "title")).ToArray();
    }

    /// <summary>The server's board of that rank type holds that many players.</summary>
    void Scores(int rankType, int count)
    {
        server.scores[rankType] = Enumerable.Range(1, count).ToDictionary(i => "p" + i, i => i * 10);
    }

    /// <summary>From the armoury, opens the gun's piece screen and taps the row of that source.</summary>
    void Goto(int weaponId, string source)
    {
        StorageMgr.Instance.LoadUI(null, 0);
        PieceMgr.OnTurnCall = () => turns++;
        PieceMgr.Instance.LoadUI(GunMgr.Instance.GetGunById(weaponId));
        Click("Piece/scroll/grid/" + source + "/btn_goto");
    }

    /// <summary>That screen opened, closing the piece screen and the one it came from, once.</summary>
    void Opened(string view, string from = "Storage")
    {
        Wait(() => turns == 1);
        Assert.NotNull(View(view));
        Assert.Null(View("Piece"));
        Assert.Null(View(from));
        turns = 0;
    }

    [Fact]
    public void GunPiecesLeadToTheirModes()
    {
        ItemMgr.Instance.AddItem(2015, 7);
        // After a material's pieces, a gun's read and lead as on a fresh screen.
        PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[3001]);
        Click("Piece/btn_close");
        StorageMgr.Instance.LoadUI(null, 0);
        PieceMgr.Instance.LoadUI(GunMgr.Instance.GetGunById(1101));
        Assert.Equal("M4A1", Text("Piece/title/Label"));
        Assert.NotEqual("【材料】", Text("Piece/title/Label2"));
        Assert.NotNull(View("Piece/weapon_icon").GetComponent<UITexture>().mainTexture);
        Assert.Equal("7", Text("Piece/count"));
        Assert.Equal(new[] { "2 【剧情模式】 第2关 丛林突围", "201 【挑战模式】 无尽挑战", "401 【竞技模式】 排位模式" }, Rows());

        // A mode still shut: a tip names the story level that opens it, nothing else happens.
        Click("Piece/scroll/grid/201/btn_goto");
        Assert.Equal("剧情进行到【第3关 港口夜袭】时开启", Text("Tip/content"));
        // A new player is asked a name instead.
        LevelPatternMgr.Instance.SetNormalLevelID(6);
        Click("Piece/scroll/grid/201/btn_goto");
        Wait(() => View("ChangeName") != null);
        Click("ChangeName/BtnConfirm");
        Assert.False(UserMgr.Instance.IsNewUser());
        Assert.NotNull(View("Piece"));

        Scores(2, 8);
        Scores(1, 8);
        Goto(1101, "201");
        Opened("Endless");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, EndlessMgr.Instance.RankRes.query_rank_list.Select(r => r.rank));
        Assert.Equal(Today, ModeChallengeDataMgr.Instance.CurDate);

        Goto(1101, "401");
        Opened("PVP");
        Assert.Equal("排位模式", Text("PVP/title"));
        Assert.Equal(8, MatchDataMgr.Instance.Board.query_rank_list.Count);
        Assert.NotNull(HallSys.Instance.PVPActiveInfo);

        Goto(1101, "2");
        Opened("StoryLevel");
        Assert.Equal("第2关 丛林突围", Text("StoryLevel/level"));
        Goto(1101, "Lottery");
        Opened("Gamble");
    }

    [Fact]
    public void ItemPiecesIncludeTheActivityCenter()
    {
        UserMgr.Instance.SetName("tester");
        ItemMgr.Instance.AddItem(3001, 4);
        EquipMentMgr.Instance.LoadUI(null);
        PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[2015]);
        Assert.Equal(new[] { "666 【活动中心】 累计充值活动可获取" }, Rows());
        // A longer list adds rows, a shorter one hides the rest; close only hides the screen.
        PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[3001]);
        Assert.Equal("强化石", Text("Piece/title/Label"));
        Assert.Equal("【材料】", Text("Piece/title/Label2"));
        Assert.Equal("4", Text("Piece/count"));
        Assert.Equal(new[] { "1 【剧情模式】 困难关卡内均掉落", "201 【挑战模式】 无尽挑战", "666 【活动中心】 累计充值活动可获取" }, Rows());
        PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[2015]);
        Assert.Single(Rows());
        // A gun that is not in the armoury: no sources.
        PieceMgr.Instance.LoadUI(GunMgr.Instance.GetGunById(9999));
        Assert.Empty(Rows());
        Click("Piece/btn_close");
        Assert.Null(View("Piece"));
        PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[3001]);

        // The special item's story row opens the player's own story level and closes the equipment.
        PieceMgr.OnTurnCall = () => turns++;
        Click("Piece/scroll/grid/1/btn_goto");
        Opened("StoryLevel", "EquipMent");
        Assert.Equal("第1关 新兵训练", Text("StoryLevel/level"));

        PieceMgr.OnTurnCall = () => turns++;
        PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[3001]);
        Click("Piece/scroll/grid/666/btn_goto");
        Opened("ActiveCenter");
        // It shows the running Cool Summer (the test ends only when its last reply, the rank list, is in).
        Wait(() => View("ActiveIntegralRank") != null);
    }

    [Fact]
    public void ChallengeArenaAndLeisureModes()
    {
        UserMgr.Instance.SetName("tester");
        LevelPatternMgr.Instance.SetNormalLevelID(6);
        StorageMgr.Instance.LoadUI(null, 0);
        PieceMgr.Instance.LoadUI(GunMgr.Instance.GetGunById(1103));
        Assert.Equal(new[] { "501 【休闲模式】 寻宝模式", "601 【竞技模式】 乱斗模式", "701 【挑战模式】 Boss挑战", "801  枪王争霸", "901 【休闲模式】 武器大师任务奖励" }, Rows());
        Goto(1103, "701");
        Opened("BossChallenge");
        Assert.Equal(Today, UIChallengeModeSelectMgr.Instance.CurDate);

        Goto(1103, "601");
        Opened("PVP");
        Assert.Equal("乱斗模式", Text("PVP/title"));
        Assert.NotNull(MatchDataMgr.Instance.ScuffleBox);
        Goto(1103, "501");
        Opened("Arder");
        // Weapon master opens at story level 6 (treasure hunting already at 2).
        LevelPatternMgr.Instance.SetNormalLevelID(5);
        Goto(1103, "901");
        Assert.Equal("剧情进行到【第6关 最终决战】时开启", Text("Tip/content"));
        LevelPatternMgr.Instance.SetNormalLevelID(6);
        Goto(1103, "901");
        Opened("PVP");
        Assert.Equal("武器大师", Text("PVP/title"));

        // Gun king: never enrolled, so the free enrolment; enrolling shows the record.
        Goto(1103, "801");
        Wait(() => View("Enroll") != null);
        Assert.Equal("免费报名", Text("Enroll/btnEnroll/Label"));
        Assert.NotNull(View("Piece"));
        Click("Enroll/btnEnroll");
        Opened("PVP");
        Assert.Equal("枪王争霸", Text("PVP/title"));
        Assert.Equal(MatchDataMgr.MatchType.GunKing, MatchDataMgr.Instance.CurMatchType);
        // Enrolled now: straight to the record.
        Goto(1103, "801");
        Opened("PVP");
        // A last match's reward waiting: it is given and shown.
        server.gunKingRewards["tester"] = new tf.DoubletapReward { gold_num = 100 };
        int gold = CurrencyMgr.Instance.Gold;
        Goto(1103, "801");
        Wait(() => View("Reward") != null);
        Assert.Equal("上次参赛奖励", Text("Reward/title"));
        Assert.Equal(gold + 100, CurrencyMgr.Instance.Gold);
    }
}
