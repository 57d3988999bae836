/*
 * Keeps one shared instance that holds the cool-summer activity's server time, leaderboard reply
 * and claimed rewards, and sends the HTTP requests that fill them. Each request method stores a
 * callback, registers a response listener and then sends. The matching handler saves the reply
 * into a public field, runs the callback and unregisters itself. Server time, ranking and reward
 * requests share one callback field, so a later request replaces the callback of one still
 * pending. The score is kept in a local storage model and uploaded from AddIntegral.
 */
using UnityEngine;
using System.Collections.Generic;
using tf;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class ActiveCoolSummerMgr
{
    /// <summary>
    /// Created lazily by Instance and cleared by Close, so the stored time, ranking and rewards
    /// last until Close is called.
    /// </summary>
    static ActiveCoolSummerMgr instance;

    /// <summary>
    /// Fetched and reloaded from local storage right before each use rather than trusted between
    /// calls.
    /// </summary>
    StorageCoolSummerRecordModel m_storageModel;
    /// <summary>
    /// Last leaderboard reply; the mode reads it inside the callback passed to GetMyRankList.
    /// </summary>
    public CSQueryRankRes m_rankingInfo;

    //服务器端时间
    public DateTime m_curTime;

    /// <summary>
    /// Rewards from the last successful claim; while it is null, GetGoodsInfoList returns an empty
    /// list.
    /// </summary>
    public List<GoodsInfo> m_GoodsInfoList;

    /// <summary>
    /// Shared by the server time, ranking and reward requests, so whichever of them started last is
    /// the one called back.
    /// </summary>
    System.Action CallBack;
    // The score upload keeps its own callback, so it cannot replace a pending rank or time request's.
    System.Action UploadCallBack;

    public static ActiveCoolSummerMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ActiveCoolSummerMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// After this, the next Instance access builds a fresh manager with no time, ranking or reward
    /// data.
    /// </summary>
    public void Close()
    {
        instance = null;
    }

    /// <summary>
    /// 增加清凉一夏活动积分
    /// </summary>
    public void AddIntegral()
    {
        m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer);
        m_storageModel.Load(GoodsFactory.Types.TFire_ActiveCoolSummer.ToString());

        ObscuredInt score = m_storageModel.GetValue();
        // The saved score becomes the player's current count of the loaf goods type; e.g. holding
        // 12 loaves saves "12", whatever was stored before.
        score = ItemMgr.Instance.GetItemNum((int)tf.EnmGoodsType.EnmGoodsTypeCoolSummerLoaf);
        m_storageModel.SaveValue = score.ToString();
        m_storageModel.Save();

        // New users keep the score only locally; for others the upload runs with a callback that
        // does nothing.
        if (!UserMgr.Instance.IsNewUser())
        {
            UploadIntegral(() => { });
        }
    }

    /// <summary>
    /// 清凉一夏活动是否开启
    /// </summary>
    public bool IsOpen()
    {
        // Counts as open exactly when the operate center reports a running activity of this type.
        CSGetActiveCenterRes.ActiveInfo info = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        if (info != null) return true;
        else return false;
    }

    /// <summary>
    /// 获取碎片
    /// </summary>
    public GoodsFactory.GoodsStandard GetDrop()
    {
        // The five type/id/num slot triples of this drop entry fill the candidates, slot n going
        // to index n-1.
        DropConfig config = DataCenter.Instance.DropConfigDB[130000];
        GoodsFactory.GoodsStandard[] goodsStandards = new GoodsFactory.GoodsStandard[5];
        for (int i = 0; i < goodsStandards.Length; i++)
        {
            if (i == 0)
            {
                goodsStandards[i].GoodsType = (GoodsFactory.Types)config.type1;
                goodsStandards[i].GoodsID = config.id1;
                goodsStandards[i].Number = config.num1;
            }
            else if (i == 1)
            {
                goodsStandards[i].GoodsType = (GoodsFactory.Types)config.type2;
                goodsStandards[i].GoodsID = config.id2;
                goodsStandards[i].Number = config.num2;
            }
            else if (i == 2)
            {
                goodsStandards[i].GoodsType = (GoodsFactory.Types)config.type3;
                goodsStandards[i].GoodsID = config.id3;
                goodsStandards[i].Number = config.num3;
            }
            else if (i == 3)
            {
                goodsStandards[i].GoodsType = (GoodsFactory.Types)config.type4;
                goodsStandards[i].GoodsID = config.id4;
                goodsStandards[i].Number = config.num4;
            }
            else if (i == 4)
            {
                goodsStandards[i].GoodsType = (GoodsFactory.Types)config.type5;
                goodsStandards[i].GoodsID = config.id5;
                goodsStandards[i].Number = config.num5;
            }
        }

        // The int overload of Random.Range excludes its upper bound, so the result is index 0 to
        // 4, each with equal chance.
        return goodsStandards[UnityEngine.Random.Range(0, 5)];
    }

    /// <summary>
    /// 获取奖品列表
    /// </summary>
    public List<GoodsFactory.GoodsStandard> GetGoodsInfoList()
    {

        // Each call builds a new list from the stored rewards, so callers can change it without
        // touching the stored reply.
        List<GoodsFactory.GoodsStandard> Goods = new List<GoodsFactory.GoodsStandard>();
        if (m_GoodsInfoList != null)
        {
            GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
            for (int i = 0; i < m_GoodsInfoList.Count; i++)
            {
                goods = new GoodsFactory.GoodsStandard();
                goods.GoodsID = m_GoodsInfoList[i].goods_id;
                goods.GoodsType = (GoodsFactory.Types)m_GoodsInfoList[i].goods_type;
                goods.Number = m_GoodsInfoList[i].goods_num;
                Goods.Add(goods);
            }
            return Goods;
        }

        return new List<GoodsFactory.GoodsStandard>();
    }

    /// <summary>
    /// 获取服务器时间
    /// </summary>
    public void GetServerTime(Action _CallBack)
    {
        CallBack = _CallBack;

        // The listener is registered before sending so the reply has a handler; OnGetServerTime
        // removes it again.
        Net.HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTime);
        Net.HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq());
    }

    public void OnGetServerTime(Net.Message msg)
    {
        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            // The callback runs only for a successful reply, but the listener is removed in every
            // case.
            if (res != null && res.RetCode == 0)
            {
                // This DateTime is what the mode uses for its countdown and claim-phase check.
                m_curTime = UnGfx.ConvertIntDateTime(res.cur_timestamp_ins);
                CallBack();
            }
        }
        Net.HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTime);
    }

    /// <summary>
    /// 获取清凉一夏排名
    /// </summary>
    public void GetMyRankList(Action _CallBack)
    {
        CallBack = _CallBack;

        CSQueryRankReq req = new CSQueryRankReq();
        req.rank_type = (int)ActiveCenter.RankType.CoolSummer;
        CSGetActiveCenterRes.ActiveInfo info = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        // With no running activity, the method returns without sending and without calling back.
        if (info == null)
        {
            return;
        }
        req.rank_id = info.id;
        // Asks for places 1 through 50 of the board.
        req.start = 1;
        req.end = 50;

        Net.HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnGetMyRankList);
        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, req);
    }

    public void OnGetMyRankList(Net.Message msg)
    {
        if (msg != null)
        {
            CSQueryRankRes res = msg.Body<CSQueryRankRes>();
            // Only a missing body is rejected here; the reply is stored and the callback runs
            // whatever its RetCode.
            if (res != null)
            {
                m_rankingInfo = res;
                CallBack();
            }
        }
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnGetMyRankList);
    }

    /// <summary>
    /// 上传清凉一夏排名
    /// </summary>
    private void UploadIntegral(Action _CallBack)
    {
        UploadCallBack = _CallBack;

        CSUploadScoreReq req = new CSUploadScoreReq();
        req.rank_type = (int)ActiveCenter.RankType.CoolSummer;
        m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer);
        m_storageModel.Load(GoodsFactory.Types.TFire_ActiveCoolSummer.ToString());
        // int.Parse throws if the stored text is not a whole number; AddIntegral writes it from an
        // integer just before calling this.
        req.score = int.Parse(m_storageModel.SaveValue);

        Net.HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_SCORE_RES, OnUploadIntegral);
        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_UPLOAD_SCORE_REQ, req);
    }

    public void OnUploadIntegral(Net.Message msg)
    {
        if (msg != null)
        {
            CSUploadScoreRes res = msg.Body<CSUploadScoreRes>();
            if (res != null && res.RetCode == 0)
            {
                // Runs the upload's own callback, only when the server reports success.
                UploadCallBack();
            }
        }
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_UPLOAD_SCORE_RES, OnUploadIntegral);
    }

    /// <summary>
    /// 领取活动奖励
    /// </summary>
    public void GetActiveReward(Action _CallBack)
    {
        CallBack = _CallBack;

        CSGetActiveRewardReq req = new CSGetActiveRewardReq();
        req.active_type = (int)EnmActiveType.EnmActiveTypeCoolSummer;
        CSGetActiveCenterRes.ActiveInfo info = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        if (info == null)
        {
            return;
        }
        // Claims against the running activity's id.
        req.active_id = info.id;

        Net.HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVE_REWARD_RES, OnGetActiveReward);
        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_REWARD_REQ, req);
    }

    public void OnGetActiveReward(Net.Message msg)
    {
        if (msg != null)
        {
            CSGetActiveRewardRes res = msg.Body<CSGetActiveRewardRes>();
            if (res != null && res.RetCode == 0)
            {
                // Stored before CallBack so the caller can read it through GetGoodsInfoList.
                m_GoodsInfoList = res.reward_list;
                CallBack();
            }
        }
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVE_REWARD_RES, OnGetActiveReward);
    }
}
