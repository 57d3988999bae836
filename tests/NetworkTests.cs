using System;
using System.Threading;
using Net;
using tf;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's HTTP client against the server stand-in, started in-process on a free loopback port.
/// </summary>
public class NetworkTests : IDisposable
{
    readonly GameServer server = GameServer.StartOnFreePort();

    public NetworkTests()
    {
        GameHost.Start();
        PlayerPrefs.SetString("ServerUrl", server.Url);
        GameHost.Restart();
    }

    public void Dispose()
    {
        server.Stop();
    }

    /// <summary>Runs frames (real time passes: the reply comes over the network) until the condition holds.</summary>
    static void Wait(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Thread.Sleep(10);
            Engine.Frame();
        }
        Assert.True(condition());
    }

    [Fact]
    public void ReplyReachesTheListenersOfItsCommandOnTheMainThread()
    {
        Message reply = null;
        int thread = 0;
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, msg => { reply = msg; thread = Thread.CurrentThread.ManagedThreadId; });
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq());
        Assert.Null(reply);
        Wait(() => reply != null);

        Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
        Assert.Equal(CSCmdType.GET_SERVER_TIME_RES, reply.Head.cmd);
        GetServerTimeRes res = reply.Body<GetServerTimeRes>();
        Assert.Equal(0, res.RetCode);
        Assert.InRange(res.cur_timestamp_ins, server.Now - 5, server.Now);
        Assert.InRange(reply.Head.timestamp, server.Now - 5, server.Now);
    }

    [Fact]
    public void CallbackFormGetsTheReplyAndBlocksInputMeanwhile()
    {
        Message reply = null;
        bool listened = false;
        HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, msg => listened = true);
        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq { Sex = 1 }, msg => reply = msg, true, 5);
        Assert.True(UIManager.Instance.IsBlocked);
        Wait(() => reply != null);

        Assert.False(UIManager.Instance.IsBlocked);
        Assert.False(listened);
        Assert.NotEmpty(reply.Body<CSRandNameRes>().Name);
    }

    [Fact]
    public void WithTheServerStoppedTheRequestDeliversNull()
    {
        server.Stop();
        bool called = false, listened = false;
        Message reply = new Message(), heard = new Message();
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, msg => { listened = true; heard = msg; });
        HttpHelper.HH.SendMsg(CSCmdType.CS_DOUBLETAP_QUERY_REQ, new CSDoubletapQueryReq(), msg => { called = true; reply = msg; }, true, 5);
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, new CSQueryRankReq());
        Wait(() => called && listened);

        Assert.Null(reply);
        Assert.Null(heard);
        Assert.False(UIManager.Instance.IsBlocked);
        Engine.Frames(3);
    }

    [Fact]
    public void OperateCenterGivesTheActivityRunningAtServerTime()
    {
        Message reply = null;
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVE_CENTER_RES, msg => reply = msg);
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_CENTER_REQ, new CSGetActiveCenterReq { action_type = 2 });
        Wait(() => reply != null);
        OperateCenter.Instance.SetActiveCenter(reply.Body<CSGetActiveCenterRes>(), reply.Head.timestamp);

        CSGetActiveCenterRes.ActiveInfo info = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        Assert.Equal(GameServer.CoolSummerId, info.id);
        Assert.Equal((int)EnmActiveType.EnmActiveTypeCoolSummer, info.type);
        Assert.NotEmpty(info.rule);
        Assert.Null(OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeLottery));

        server.ClockOffset = TimeSpan.FromDays(8);   // after the activity's end
        reply = null;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_CENTER_REQ, new CSGetActiveCenterReq { action_type = 2 });
        Wait(() => reply != null);
        OperateCenter.Instance.SetActiveCenter(reply.Body<CSGetActiveCenterRes>(), reply.Head.timestamp);
        Assert.Null(OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer));
    }

    /// <summary>Asks the server for the activity center and hands it to OperateCenter, as UIPiece does.</summary>
    static void LoadActiveCenter()
    {
        Message reply = null;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_CENTER_REQ, new CSGetActiveCenterReq { action_type = 2 }, msg => reply = msg, false, 5);
        Wait(() => reply != null);
        OperateCenter.Instance.SetActiveCenter(reply.Body<CSGetActiveCenterRes>(), reply.Head.timestamp);
    }

    [Fact]
    public void CoolSummerScoresRankAndReward()
    {
        ActiveCoolSummerMgr.Instance.Close();   // a fresh manager (it outlives a game run)
        ActiveCoolSummerMgr mgr = ActiveCoolSummerMgr.Instance;
        LoadActiveCenter();
        Assert.True(mgr.IsOpen());

        int uploads = 0;
        HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_SCORE_RES, msg => uploads++);
        int loaf = (int)EnmGoodsType.EnmGoodsTypeCoolSummerLoaf;
        UserMgr.Instance.SetName("玩家甲");
        ItemMgr.Instance.AddItem(loaf, 7);
        mgr.AddIntegral();
        UserMgr.Instance.SetName("玩家乙");
        ItemMgr.Instance.AddItem(loaf, 5);
        mgr.AddIntegral();
        Assert.Equal("12", LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer).SaveValue);
        Wait(() => uploads == 2);

        bool done = false;
        mgr.GetServerTime(() => done = true);
        Wait(() => done);
        Assert.InRange((mgr.m_curTime - DateTime.Now).TotalSeconds, -5, 1);

        done = false;
        UserMgr.Instance.SetName("玩家甲");
        mgr.GetMyRankList(() => done = true);
        Wait(() => done);
        Assert.Equal(new[] { "玩家乙:12:1", "玩家甲:7:2" }, mgr.m_rankingInfo.query_rank_list.ConvertAll(r => r.name + ":" + r.score + ":" + r.rank));
        Assert.Equal(2, mgr.m_rankingInfo.my_rank.rank);

        server.ClockOffset = TimeSpan.FromDays(5);   // the prize phase
        done = false;
        mgr.GetActiveReward(() => done = true);
        Wait(() => done);
        GoodsFactory.GoodsStandard reward = mgr.GetGoodsInfoList()[0];
        Assert.Equal(GoodsFactory.Types.TFire_Diamond, reward.GoodsType);
        Assert.Equal(100, reward.Number);

        DropConfig drop = DataCenter.Instance.DropConfigDB[130000];
        Assert.Contains(mgr.GetDrop().GoodsID, new[] { drop.id1, drop.id2, drop.id3, drop.id4, drop.id5 });
    }

    [Fact]
    public void CoolSummerDoesNothingForNewPlayersOutsideTheActivityOrWithoutServer()
    {
        ActiveCoolSummerMgr.Instance.Close();   // a fresh manager (it outlives a game run)
        ActiveCoolSummerMgr mgr = ActiveCoolSummerMgr.Instance;
        int uploads = 0;
        HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_SCORE_RES, msg => uploads++);
        ItemMgr.Instance.AddItem((int)EnmGoodsType.EnmGoodsTypeCoolSummerLoaf, 3);
        mgr.AddIntegral();   // a new player: kept locally, not uploaded
        Assert.Equal("3", LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer).SaveValue);

        server.ClockOffset = TimeSpan.FromDays(8);   // after the activity's end
        LoadActiveCenter();
        bool called = false;
        mgr.GetMyRankList(() => called = true);
        Assert.False(mgr.IsOpen());

        server.Stop();
        mgr.GetServerTime(() => called = true);
        Engine.Frames(30);
        Thread.Sleep(200);
        Engine.Frames(30);
        Assert.False(called);
        Assert.Equal(0, uploads);
        Assert.Null(mgr.m_rankingInfo);
    }
}
