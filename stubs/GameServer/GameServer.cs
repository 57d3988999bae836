// Stand-in for the game server: a plain HttpListener on a loopback URL that answers every request the
// game sends (one protobuf-net Net.Message per POST, reply command = request command + 1), computing its
// replies from the request and its own state. No accounts, no persistence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Net;
using tf;

public class GameServer
{
    public const int LotteryId = 201, CoolSummerId = 301;
    const long Day = 24 * 3600;

    public readonly string Url;
    /// <summary>Added to the server's clock. The Cool Summer activity runs from 3 days before the
    /// server's start to 7 days after; its rank phase ends 4 days after (prize phase: +4..+7 days).</summary>
    public TimeSpan ClockOffset;

    readonly HttpListener listener = new HttpListener();
    /// <summary>Picks the draws; a test may replace it to fix the next slot.</summary>
    public Random random = new Random();
    /// <summary>The lucky draw's state (2: running); a test may close it.</summary>
    public int lotteryState = 2;
    readonly long startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    /// <summary>Uploaded scores: rank type -> player name -> score (a test may fill it).</summary>
    public readonly Dictionary<int, Dictionary<string, int>> scores = new Dictionary<int, Dictionary<string, int>>();
    /// <summary>Gun king: the players who entered it (its record), and a last match's reward waiting
    /// for a player (a test may add one; the next query hands it over).</summary>
    readonly HashSet<string> gunKingEnrolled = new HashSet<string>();
    public readonly Dictionary<string, DoubletapReward> gunKingRewards = new Dictionary<string, DoubletapReward>();
    static readonly string[] namePrefixes = { "快乐的", "勇敢的", "冷静的", "疾风", "暗夜", "闪电" };
    static readonly string[] nameSuffixes = { "狙击手", "枪神", "小兵", "猎手", "战狼", "游侠" };
    static readonly List<JackpotGoodsInfo> jackpot = new List<JackpotGoodsInfo>
    {
        Slot(1, GoodsFactory.Types.TFire_Gold, 1, 500, 0),
        Slot(2, GoodsFactory.Types.TFire_Diamond, 2, 20, 0),
        Slot(3, GoodsFactory.Types.TFire_Item, 4001, 2, 0),
        Slot(4, GoodsFactory.Types.TFire_TrueItem, 1, 1, 2),
        Slot(5, GoodsFactory.Types.TFire_Item, 3001, 5, 0),
        Slot(6, GoodsFactory.Types.TFire_Gold, 1, 2000, 1),
        Slot(7, GoodsFactory.Types.TFire_Gun, 1102, 1, 2, GoodsFactory.Types.TFire_Diamond, 2, 100),
        Slot(8, GoodsFactory.Types.TFire_Diamond, 2, 100, 1),
    };

    public GameServer(string url)
    {
        Url = url;
        listener.Prefixes.Add(url);
    }

    /// <summary>A server on a free loopback port, already started.</summary>
    public static GameServer StartOnFreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer server = new GameServer("http://127.0.0.1:" + port + "/");
        server.Start();
        return server;
    }

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }   // stopped
                Handle(ctx);
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    public long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (long)ClockOffset.TotalSeconds; } }
    public long CoolSummerStart { get { return startTime - 3 * Day; } }
    public long CoolSummerRankEnd { get { return startTime + 4 * Day; } }
    public long CoolSummerEnd { get { return startTime + 7 * Day; } }

    void Handle(HttpListenerContext ctx)
    {
        try
        {
            MemoryStream input = new MemoryStream();
            ctx.Request.InputStream.CopyTo(input);
            Message req = Message.FromBytes(input.ToArray());
            object body = Answer(req);
            if (body == null)
            {
                ctx.Response.StatusCode = 404;
            }
            else
            {
                MessageHead head = new MessageHead { cmd = req.Head.cmd + 1, name = req.Head.name, timestamp = Now };
                byte[] bytes = new Message(head, body).ToBytes();
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }
        catch (Exception)
        {
            try { ctx.Response.StatusCode = 400; }
            catch (Exception) { return; }   // stopped while answering
        }
        try { ctx.Response.Close(); }
        catch (Exception) { }
    }

    object Answer(Message msg)
    {
        string name = msg.Head.name ?? "";
        switch (msg.Head.cmd)
        {
            case CSCmdType.GET_SERVER_TIME_REQ:
                return new GetServerTimeRes { cur_timestamp_ins = (int)Now };
            case CSCmdType.CS_GET_ACTIVE_CENTER_REQ:
                CSGetActiveCenterRes center = new CSGetActiveCenterRes();
                center.active_list.Add(new CSGetActiveCenterRes.ActiveInfo
                {
                    id = CoolSummerId,
                    type = (int)EnmActiveType.EnmActiveTypeCoolSummer,
                    start_timestamp = (int)CoolSummerStart,
                    end_timestamp = (int)CoolSummerEnd,
                    rule = "活动期间收集清凉一夏面包，按数量排名；排名结束后按名次领取奖励。",
                });
                return center;
            case CSCmdType.CS_GET_ACTIVEINFO_REQ:
                return ActiveInfo(msg.Body<CSGetActiveInfoReq>().active_type);
            case CSCmdType.CS_RAND_NAME_REQ:
                return new CSRandNameRes { Name = namePrefixes[random.Next(namePrefixes.Length)] + nameSuffixes[random.Next(nameSuffixes.Length)] };
            case CSCmdType.CS_UPLOAD_SCORE_REQ:
                CSUploadScoreReq upload = msg.Body<CSUploadScoreReq>();
                if (upload.rank_type == (int)ActiveCenter.RankType.CoolSummer && !(CoolSummerStart <= Now && Now < CoolSummerRankEnd))
                    return new CSUploadScoreRes { RetCode = 2 };   // not in the rank phase
                if (!scores.ContainsKey(upload.rank_type))
                    scores[upload.rank_type] = new Dictionary<string, int>();
                scores[upload.rank_type][name] = upload.score;
                return new CSUploadScoreRes();
            case CSCmdType.CS_QUERY_RANK_REQ:
                CSQueryRankReq query = msg.Body<CSQueryRankReq>();
                List<RankInfo> ranks = Ranks(query.rank_type);
                CSQueryRankRes rankRes = new CSQueryRankRes { rank_type = query.rank_type };
                rankRes.query_rank_list.AddRange(ranks.Where(r => r.rank >= query.start && r.rank <= query.end));
                rankRes.my_rank = ranks.FirstOrDefault(r => r.name == name) ?? new RankInfo { name = name };
                return rankRes;
            case CSCmdType.CS_QUERY_MYRANK_REQ:
                CSQueryMyRankRes myRank = new CSQueryMyRankRes();
                foreach (int type in msg.Body<CSQueryMyRankReq>().rank_type)
                {
                    RankInfo mine = Ranks(type).FirstOrDefault(r => r.name == name) ?? new RankInfo();
                    myRank.my_rank_info.Add(new MyRankInfo { rank_type = type, rank = mine.rank, score = mine.score });
                }
                return myRank;
            case CSCmdType.CS_GET_ACTIVE_REWARD_REQ:
                return ActiveReward(msg.Body<CSGetActiveRewardReq>(), name);
            case CSCmdType.CS_UPLOAD_USER_PHONE_REQ:
                return new CSUploadUserPhoneRes { RetCode = string.IsNullOrEmpty(msg.Body<CSUploadUserPhoneReq>().phone_num) ? 1 : 0 };
            case CSCmdType.CS_LUCK_DRAW_REQ:
                CSDrawReq draw = msg.Body<CSDrawReq>();
                if (draw.active_type != (int)EnmActiveType.EnmActiveTypeLottery || draw.active_id != LotteryId)
                    return new CSDrawRes { status = 1 };
                return new CSDrawRes { jockpot = jackpot[random.Next(jackpot.Count)] };
            case CSCmdType.CS_QUERY_SCUFFLE_BOX_REQ:
                return new CSQueryScuffleBoxRes();
            case CSCmdType.CS_DOUBLETAP_QUERY_REQ:
                lock (gunKingRewards)
                {
                    DoubletapReward reward;
                    if (gunKingRewards.Remove(name, out reward))
                        return new CSDoubletapQueryRes { enrol_num = 1, reward = reward };
                    return new CSDoubletapQueryRes { is_enrol = gunKingEnrolled.Contains(name), enrol_num = gunKingEnrolled.Contains(name) ? 1 : 0 };
                }
            case CSCmdType.CS_GET_DOUBLETAP_RECORD_REQ:
                lock (gunKingRewards)
                    gunKingEnrolled.Add(name);
                return new CSGetDoubletapRecordRes();
        }
        return null;
    }

    CSGetActiveInfoRes ActiveInfo(int type)
    {
        CSGetActiveInfoRes res = new CSGetActiveInfoRes { active_type = type, state = 2 };
        switch ((EnmActiveType)type)
        {
            case EnmActiveType.EnmActiveTypePvp:
                res.pvp_rank_info = new PvpRankActiveInfo { end_time_stamp = (int)(startTime + 7 * Day) };
                break;
            case EnmActiveType.EnmActiveTypeLottery:
                res.state = lotteryState;
                res.draw_info = new DrawInfo { active_id = LotteryId };
                res.draw_info.jockpots_list.AddRange(jackpot);
                break;
            case EnmActiveType.EnmActiveTypeCoolSummer:
                res.pvp_rank_info = new PvpRankActiveInfo { end_time_stamp = (int)CoolSummerRankEnd };
                if (!(CoolSummerStart <= Now && Now < CoolSummerEnd))
                    res.state = 1;
                break;
            default:
                return new CSGetActiveInfoRes { RetCode = 1, active_type = type };
        }
        return res;
    }

    CSGetActiveRewardRes ActiveReward(CSGetActiveRewardReq req, string name)
    {
        if (req.active_id != CoolSummerId || req.active_type != (int)EnmActiveType.EnmActiveTypeCoolSummer)
            return new CSGetActiveRewardRes { RetCode = 1 };
        if (!(CoolSummerRankEnd <= Now && Now < CoolSummerEnd))
            return new CSGetActiveRewardRes { RetCode = 2 };   // not in the prize phase
        RankInfo mine = Ranks((int)ActiveCenter.RankType.CoolSummer).FirstOrDefault(r => r.name == name);
        if (mine == null)
            return new CSGetActiveRewardRes { RetCode = 3 };   // not ranked
        CSGetActiveRewardRes res = new CSGetActiveRewardRes();
        if (mine.rank == 1)
            res.reward_list.Add(new GoodsInfo { goods_type = (int)GoodsFactory.Types.TFire_TrueItem, goods_id = 1, goods_num = 1 });
        else if (mine.rank <= 10)
            res.reward_list.Add(new GoodsInfo { goods_type = (int)GoodsFactory.Types.TFire_Diamond, goods_id = 2, goods_num = 100 });
        else
            res.reward_list.Add(new GoodsInfo { goods_type = (int)GoodsFactory.Types.TFire_Gold, goods_id = 1, goods_num = 1000 });
        return res;
    }

    /// <summary>Ranks 1..N of a rank type: higher score first, then by name.</summary>
    List<RankInfo> Ranks(int rankType)
    {
        Dictionary<string, int> board;
        if (!scores.TryGetValue(rankType, out board))
            return new List<RankInfo>();
        return board.OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal)
            .Select((p, i) => new RankInfo { rank = i + 1, name = p.Key, score = p.Value }).ToList();
    }

    static JackpotGoodsInfo Slot(int grid, GoodsFactory.Types type, int id, int num, int corner,
        GoodsFactory.Types repeatedType = 0, int repeatedId = 0, int repeatedNum = 0)
    {
        return new JackpotGoodsInfo
        {
            grid_id = grid, goods_type = (int)type, goods_id = id, goods_num = num, norner = corner,
            repeated_type = (int)repeatedType, repeated_id = repeatedId, repeated_num = repeatedNum,
        };
    }
}
