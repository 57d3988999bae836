/*
 * Exercises HttpHelper and ActiveCoolSummerMgr against the server held in the base class's server
 * field, whose scores, clock offset and running state the tests change. Requests are sent
 * asynchronously and Wait blocks until a condition holds. Replies go either to listeners
 * registered per response command or to the callback passed with the request, and arrive as null
 * when no reply came.
 */
using System;
using System.Threading;
using Net;
using tf;
using UnityEngine;
using Xunit;
using static GameHost;

/// <summary>
/// The game's HTTP client and the Cool Summer score against the server stand-in, started in-process
/// on a free loopback port.
/// </summary>
public class NetworkTests : ServerTests
{

    [Fact]
    public void RepliesReachTheListenersOrTheCallbackOnTheMainThread()
    {
        Message heard = null, reply = null;
        int thread = 0;
        bool listened = false;
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, msg => { heard = msg; thread = Thread.CurrentThread.ManagedThreadId; });
        HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, msg => listened = true);
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq());
        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq { Sex = 1 }, msg => reply = msg, true, 5);
        // Nothing is delivered inside SendMsg; replies arrive later, and the UI stays blocked
        // until then.
        Assert.Null(heard);
        Assert.True(UIManager.Instance.IsBlocked);
        Wait(() => heard != null && reply != null);

        // The listener ran on the thread running the test, not on some other thread.
        Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
        Assert.Equal(CSCmdType.GET_SERVER_TIME_RES, heard.Head.cmd);
        Assert.False(UIManager.Instance.IsBlocked);
        // A reply that has a callback goes only to that callback: the CS_RAND_NAME_RES listener is
        // never called.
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

        // With no server, both the request callback and the listener for the rank response receive
        // null, and the UI block is released.
        Assert.Null(reply);
        Assert.Null(heard);
        Assert.False(UIManager.Instance.IsBlocked);
        Engine.Frames(3);
    }

    [Fact]
    public void CoolSummerScoresRankAndReward()
    {
        ActiveCoolSummerMgr mgr = ActiveCoolSummerMgr.Instance;
        LoadActiveCenter();
        Assert.True(mgr.IsOpen());
        Assert.Null(OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeLottery));

        int uploads = 0;
        HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_SCORE_RES, msg => uploads++);
        int loaf = (int)EnmGoodsType.EnmGoodsTypeCoolSummerLoaf;
        UserMgr.Instance.SetName("玩家甲");
        ItemMgr.Instance.AddItem(loaf, 7);
        mgr.AddIntegral();
        UserMgr.Instance.SetName("玩家乙");
        ItemMgr.Instance.AddItem(loaf, 5);
        mgr.AddIntegral();
        // Both names share one local record, so the stored total is 7 + 5 = 12; the second upload
        // sends 12 under the second name, which is why that name ranks first with 12 and the first
        // name second with 7.
        Assert.Equal("12", LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer).SaveValue);
        Wait(() => uploads == 2);

        bool done = false;
        mgr.GetServerTime(() => done = true);
        Wait(() => done);
        // The manager's time comes from the server and must lie between 5 s before and 1 s after
        // the local clock.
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
        // Five days on, the reward request yields a first reward of 100 diamonds.
        GoodsFactory.GoodsStandard reward = mgr.GetGoodsInfoList()[0];
        Assert.Equal(GoodsFactory.Types.TFire_Diamond, reward.GoodsType);
        Assert.Equal(100, reward.Number);

        DropConfig drop = DataCenter.Instance.DropConfigDB[130000];
        // The drop drawn must be one of the five goods ids of drop row 130000.
        Assert.Contains(mgr.GetDrop().GoodsID, new[] { drop.id1, drop.id2, drop.id3, drop.id4, drop.id5 });
    }

    [Fact]
    public void CoolSummerDoesNothingForNewPlayersOutsideTheActivityOrWithoutServer()
    {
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
        // Past the end the activity reports closed, GetMyRankList never calls back and no rank
        // info is stored.
        Assert.False(mgr.IsOpen());

        server.Stop();
        mgr.GetServerTime(() => called = true);
        // Frames and a sleep give any late reply time to arrive; with the server stopped the time
        // callback must still not have run.
        Engine.Frames(30);
        Thread.Sleep(200);
        Engine.Frames(30);
        Assert.False(called);
        // No upload response was heard anywhere in this test.
        Assert.Equal(0, uploads);
        Assert.Null(mgr.m_rankingInfo);
    }
}
