/*
 * Exercises the Cool Summer activity window, its rank list, prize claiming and the new-player
 * naming path against a server that ServerTests starts for each test. UploadScore puts scores on
 * the server by renaming the same local player, setting its loaf count and letting AddIntegral
 * upload it, so one run can rank several names. OpenActivity fetches the activity center, opens
 * the window and waits for the server's replies; tests then read labels and tap buttons by view
 * path. NewPlayer wipes local data but keeps the same server, so earlier uploads still count in
 * the ranks.
 */
using System;
using System.Linq;
using Net;
using tf;
using UnityEngine;
using Xunit;
using static GameHost;

/// <summary>
/// The Cool Summer activity window (through UIActiveMgr) and its rank list, against the server stand-in.
/// </summary>
public class CoolSummerTests : ServerTests
{
    /// <summary>
    /// These are the view names of the activity window and the rank list under the UI root; deeper
    /// paths are built by concatenating onto them.
    /// </summary>
    const string Info = "ActiveCoolSummerInfo", Rank = "ActiveIntegralRank";

    /// <summary>Fresh player data on this server; a name, or none for a new player.</summary>
    void NewPlayer(string name)
    {
        // Start deletes local player data only. The server and its stored scores remain, and the
        // later prize checks depend on that.
        GameHost.Start(server.Url);
        if (name != null)
            UserMgr.Instance.SetName(name);
    }

    /// <summary>Plays as that name with that many loaves: AddIntegral uploads them as the score.</summary>
    static void UploadScore(string name, int loaves)
    {
        int loaf = (int)EnmGoodsType.EnmGoodsTypeCoolSummerLoaf;
        UserMgr.Instance.SetName(name);
        // The loaves the player already holds are used up first, so the held count equals loaves
        // exactly.
        ItemMgr.Instance.UseItem(loaf, ItemMgr.Instance.GetItemNum(loaf));
        ItemMgr.Instance.AddItem(loaf, loaves);
        bool done = false;
        Action<Message> onUpload = msg => done = true;
        // The listener is added before AddIntegral so the reply cannot arrive unheard. It is
        // removed afterwards so listeners do not pile up across calls.
        HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_SCORE_RES, onUpload);
        ActiveCoolSummerMgr.Instance.AddIntegral();
        Wait(() => done);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_UPLOAD_SCORE_RES, onUpload);
    }

    /// <summary>Opens the activity center; waits until the window has the server's time (and, for a
    /// named player, the rank list).</summary>
    static void OpenActivity(Action onLoaded = null)
    {
        LoadActiveCenter();
        UIActiveMgr.Instance.LoadUI(onLoaded);
        // LblTime reads empty until the server's time has been applied. A new user never gets a
        // rank list, so the rank view is required only for a named player.
        Wait(() => View(Info) != null && Text(Info + "/LblTime") != "" && (UserMgr.Instance.IsNewUser() || View(Rank) != null));
    }

    static string[] Column(string label)
    {
        Transform grid = View(Rank).transform.Find("root/LoopScrollView/Grid");
        // Only active rows count, because the loop scroll view keeps spare rows hidden.
        return grid.Cast<Transform>().Where(row => row.gameObject.activeSelf)
            .Select(row => Text(row, label)).ToArray();
    }

    [Fact]
    public void CoolSummerActivity()
    {
        // Three uploads under three names come from one local player, and the last name set, 乙,
        // stays the player's own.
        UploadScore("丙", 10);
        UploadScore("甲", 30);
        UploadScore("乙", 20);
        bool loaded = false;
        OpenActivity(() => loaded = true);

        Assert.True(loaded);
        Assert.NotNull(View("ActiveCenter"));
        // The countdown must read 6 or 7 whole days, followed by hours and minutes.
        Assert.Matches(@"^距活动结束：[67]天\d+小时\d+分钟$", Text(Info + "/LblTime"));
        Assert.Equal("进入活动", Text(Info + "/BtnParticipate/LbParCon"));
        Assert.Null(View(Info + "/newUser"));
        // Rows are sorted by score, highest first, even though the uploads came in the order 10,
        // 30, 20.
        Assert.Equal(new[] { "甲", "乙", "丙" }, Column("LblName"));
        Assert.Equal(new[] { "30", "20", "10" }, Column("LblScore"));
        // The own-rank line shows the name that was set last.
        Assert.Equal("乙", Text(Rank + "/root/myRank/LblName"));

        Click(Info + "/BtnRule");
        Assert.Equal("活动规则", Text("Rule/LblTitle"));
        // The rule text is taken straight from the activity that OperateCenter holds.
        Assert.Equal(OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer).rule, Text("Rule/LblRule"));
        Click("Rule/BtnClose");
        Assert.Null(View("Rule"));

        // Entering the activity opens Arder and closes the activity window, its rank list and the
        // center together.
        Click(Info + "/BtnParticipate");
        Assert.NotNull(View("Arder"));
        Assert.Null(View(Info));
        Assert.Null(View(Rank));
        Assert.Null(View("ActiveCenter"));
    }

    [Fact]
    public void PrizePhaseClaimsTheFinalRanksReward()
    {
        UploadScore("甲", 30);
        UploadScore("乙", 20);
        // Moves the server's clock five days forward, into the phase where ranks are final and
        // rewards are claimed.
        server.ClockOffset = TimeSpan.FromDays(5);

        OpenActivity();
        Assert.Equal("恭喜你最终排名第2名!", Text(Info + "/LblPrompt"));
        Assert.Equal("领奖", Text(Info + "/BtnParticipate/LbParCon"));
        int diamond = CurrencyMgr.Instance.Diamond;
        Click(Info + "/BtnParticipate");
        Wait(() => View(Info + "/BtnParticipate") == null);
        // The reward for rank 2 is 100 diamonds, added by the time the claim reply has removed the
        // button.
        Assert.Equal(diamond + 100, CurrencyMgr.Instance.Diamond);

        NewPlayer("甲");   // ranked 1: a real-world prize
        OpenActivity();
        Click(Info + "/BtnParticipate");
        Wait(() => View("Phone") != null);
        Assert.Equal("领取奖励", Text("Phone/lblTitle"));
        // No number: the upload fails and the prize is still to claim.
        Click("Phone/btnCommit");
        // The empty form is uploaded and rejected. The participate button stays, so the claim is
        // retried below.
        Wait(() => View("Tip") != null && Text("Tip/content") == "网络异常，错误码：1");
        Click(Info + "/BtnParticipate");
        Wait(() => View("Phone") != null);
        View("Phone/inputPhone").GetComponent<UIInput>().value = "13800000000";
        View("Phone/inputAddress").GetComponent<UIInput>().value = "北京";
        Click("Phone/btnCommit");
        Wait(() => View("Tip") != null && Text("Tip/content") == "上传成功");
        Assert.Null(View("Phone"));
        // After a successful upload the prompt changes and the claim button is removed.
        Assert.Equal("恭喜您获得最终排名第1名，手机号码已成功上传！", Text(Info + "/LblPrompt"));
        Assert.Null(View(Info + "/BtnParticipate"));

        NewPlayer("丁");   // unranked
        OpenActivity();
        Assert.Equal("活动排名未获得奖励!", Text(Info + "/LblPrompt"));
        Assert.Null(View(Info + "/BtnParticipate"));
        // Nothing to claim: the close button leaves the center and its windows.
        Click("ActiveCenter/btnClose");
        Assert.Null(View("ActiveCenter"));
        Assert.Null(View(Info));
        Assert.Null(View(Rank));
    }

    [Fact]
    public void NewPlayerTakesANameAndEnters()
    {
        // The constructor started a player with no name, so the window shows the newUser panel in
        // place of the participate button and the rank list.
        OpenActivity();
        Assert.Null(View(Info + "/BtnParticipate"));
        Assert.Null(View(Rank));

        Click(Info + "/newUser/BtnParticipate");
        Wait(() => View("ChangeName") != null);
        // The rename form opens already holding a non-empty name, and confirming keeps it as the
        // player's name.
        string name = View("ChangeName/InputName").GetComponent<UIInput>().value;
        Assert.NotEmpty(name);
        Click("ChangeName/BtnConfirm");

        Assert.Equal(name, UserMgr.Instance.Name);
        Assert.False(UserMgr.Instance.IsNewUser());
        Assert.Null(View("ChangeName"));
        Assert.NotNull(View("Arder"));
        Assert.Null(View(Info));
    }

    [Fact]
    public void HideAndCloseLeaveNothingOpen()
    {
        UploadScore("甲", 30);
        LoadActiveCenter();
        Message info = null;
        // Fetches the activity info directly, so the mode object can be driven without going
        // through UIActiveMgr.
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, new CSGetActiveInfoReq { active_type = (int)EnmActiveType.EnmActiveTypeCoolSummer }, msg => info = msg, false, 5);
        Wait(() => info != null);
        ActiveCoolSummerMode mode = new ActiveCoolSummerMode();
        mode.Show(info.Body<CSGetActiveInfoRes>());
        Wait(() => View(Rank) != null);

        // Hide removes both views at once. A second Show brings the window back at once, but the
        // rank list needs another server round trip.
        mode.Hide();
        Assert.Null(View(Info));
        Assert.Null(View(Rank));
        mode.Show(info.Body<CSGetActiveInfoRes>());
        Assert.NotNull(View(Info));
        Wait(() => View(Rank) != null);

        mode.Close();
        Assert.Null(View(Info));
        Assert.Null(View(Rank));
        // A few frames run after Close so any pending work runs while both views are gone.
        Engine.Frames(3);
    }

    [Fact]
    public void RankList()
    {
        // my_rank carries no rank (0), and the list shows that as its no-rank text.
        CSQueryRankRes res = new CSQueryRankRes { my_rank = new RankInfo { name = "我" } };
        for (int i = 1; i <= 4; i++)
            res.query_rank_list.Add(new RankInfo { rank = i, name = "玩家" + i, score = 100 - i });
        ActiveIntegralRankMgr.Instance.Show(res);

        // Ranks 1 to 3 show an icon (icon_1 to icon_3) and an empty number, while rank 4 shows its
        // number and no icon.
        Assert.Equal(new[] { "", "", "", "4" }, Column("LblRank"));
        Assert.Equal(new[] { "99", "98", "97", "96" }, Column("LblScore"));
        Transform grid = View(Rank).transform.Find("root/LoopScrollView/Grid");
        Assert.Equal(new[] { "icon_1", "icon_2", "icon_3", "" }, grid.Cast<Transform>().Select(r => r.Find("SprRank").GetComponent<UISprite>().spriteName));
        Color32[] colours = { new Color32(255, 222, 0, 255), new Color32(107, 168, 255, 255), new Color32(243, 111, 0, 255), Color.white };
        // Each of the top three names has its own colour, in rank order, and every other name is
        // white.
        Assert.Equal(colours, grid.Cast<Transform>().Select(r => (Color32)r.Find("LblName").GetComponent<UILabel>().color));
        Assert.Equal("无排名", Text(Rank + "/root/myRank/LblRank"));
        Assert.Equal("我", Text(Rank + "/root/myRank/LblName"));

        // Shows a shorter list with my_rank set to a listed rank. The surplus rows hide, the
        // own-rank number is empty, and the same view is reused.
        res.query_rank_list.RemoveRange(2, 2);
        res.my_rank = res.query_rank_list[1];
        ActiveIntegralRankMgr.Instance.Show(res);
        Assert.Equal(new[] { "玩家1", "玩家2" }, Column("LblName"));
        Assert.Equal("", Text(Rank + "/root/myRank/LblRank"));
        Assert.Equal(1, CountViews(Rank));
    }
}
