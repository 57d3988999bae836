/*
 * Drives the cool-summer activity window: it loads the panel, tracks server time, the claim phase
 * and the player's rank, and decides what the main button does. After the panel loads, a
 * server-time request starts a chain: OnTime updates the countdown, IsGetPhase sets the claim
 * flag, and for players with a role a rank request follows, whose reply sets m_ranking, opens the
 * leaderboard panel and refreshes the button. The button claims a reward, enters the activity, or,
 * for players without a role, requests a random name to begin creating one. Real-world prizes are
 * marked received only after a contact upload succeeds.
 */
using UnityEngine;
using System.Collections.Generic;
using tf;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class ActiveCoolSummerMode : IActiveMode
{
    /// <summary>
    /// Null until the prefab loads; Show uses it to choose between reshowing the window and loading
    /// it.
    /// </summary>
    private UICoolSummerInfo m_window;
    
    //活动数据
    private CSGetActiveInfoRes m_activeData;
    
    //本地记录
    private StorageCoolSummerRecordModel m_storageModel;
    
    //是否登录角色
    private bool m_isUid;

    //是否领奖时间
    private bool m_isPrize;
    /// <summary>
    /// Player's place from the last rank reply; RefreshUI and the button treat 1 to 9999 as
    /// prize-winning, and any other value, such as 0 before a reply, as no prize.
    /// </summary>
    private ObscuredInt m_ranking;
    /// <summary>
    /// Copied from the manager in OnTime and compared with the rank and activity end times.
    /// </summary>
    private DateTime m_curTime;
    private List<PvpRankActiveInfo.RewardInfo> m_rewardInfo;
    /// <summary>
    /// Replaced by an empty object when the reply has none, so IsGetPhase still has an end time to
    /// read.
    /// </summary>
    private PvpRankActiveInfo m_ActRankInfo;

    public void Show(CSGetActiveInfoRes activeData)
    {
        m_activeData = activeData;
        if (m_activeData.pvp_rank_info != null)
        {
            m_ActRankInfo = m_activeData.pvp_rank_info;
            if (m_activeData.pvp_rank_info.reward_info != null)
            {
                m_rewardInfo = m_activeData.pvp_rank_info.reward_info;
            }
            else
            {
                m_rewardInfo = new List<PvpRankActiveInfo.RewardInfo>() { };
            }
        }
        else
        {
            Debug.Log("<pvp_rank_info Null!!>");
            m_ActRankInfo = new PvpRankActiveInfo();
        }

        // A loaded window is reshown, refreshed and sent a new time request; otherwise the prefab
        // loads and OnLoadCoolSummerInfo does the setup.
        if (m_window != null)
        {
            m_window.gameObject.SetActive(true);
            RefreshUI(activeData);
            ActiveCoolSummerMgr.Instance.GetServerTime(OnTime);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/ActiveCoolSummerInfo", OnLoadCoolSummerInfo);
        }
    }

    private void OnLoadCoolSummerInfo(UIBase obj)
    {
        m_window = obj as UICoolSummerInfo;
        // The storage model is obtained only here; RefreshUI, the button and the reward handlers
        // read it, and all of them run after the window exists.
        m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer);

        m_isUid = !UserMgr.Instance.IsNewUser();

        // Added once per loaded window and removed in Close.
        AddListener();

        // The first time request is scheduled through the Timer rather than sent at once;
        // reopening an existing window sends it directly from Show.
        Timer.Instance.Add(0.5f, 1, () =>
        {
            ActiveCoolSummerMgr.Instance.GetServerTime(OnTime);
        });

        RefreshUI(m_activeData);
    }

    private void AddListener()
    {
        UIEventListener.Get(m_window.m_btnRuleB.gameObject).onClick += ResponseBtnRule;
        UIEventListener.Get(m_window.m_btnParticipateB.gameObject).onClick += ResponseBtnParticipate;
        UIEventListener.Get(m_window.m_btnNewParticipateB.gameObject).onClick += ResponseBtnParticipate;

        // A role-created message enters the activity, continuing the new-user path begun by the
        // random-name request.
        Messenger.AddListener("MSG_CREATE_ROLE_SUCCEED", Enter);

        Net.HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
    }

    private void RemoveListener()
    {
        UIEventListener.Get(m_window.m_btnRuleB.gameObject).onClick -= ResponseBtnRule;
        UIEventListener.Get(m_window.m_btnParticipateB.gameObject).onClick -= ResponseBtnParticipate;
        UIEventListener.Get(m_window.m_btnNewParticipateB.gameObject).onClick -= ResponseBtnParticipate;

        Messenger.RemoveListener("MSG_CREATE_ROLE_SUCCEED", Enter);

        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
    }


    /// <summary>
    /// Also closes the leaderboard panel that the rank reply opened.
    /// </summary>
    public void Close()
    {
        if (m_window != null)
        {
            RemoveListener();
            m_window.Close(20f);
            m_window = null;
        }

        ActiveIntegralRankMgr.Instance.Close();
    }

    /// <summary>
    /// Keeps the window so a later Show can reuse it; only hides it and drops the data.
    /// </summary>
    public void Hide()
    {
        m_window.gameObject.SetActive(false);
        m_activeData = null;

        ActiveIntegralRankMgr.Instance.Hide();
    }

    private void RefreshUI()
    {
        RefreshUI(m_activeData);
    }

    /// <summary>
    /// Each refresh starts with the prompt hidden; only the claim phase shows it again.
    /// </summary>
    public void RefreshUI(CSGetActiveInfoRes activeData)
    {
        if (m_window == null)
        {
            return;
        }

        m_window.m_lblPromptT.gameObject.SetActive(false);

        m_isUid = !UserMgr.Instance.IsNewUser();

        if (m_isUid)
        {
            if (m_isPrize)
            {
                // E.g. rank 7 in the claim phase shows the congratulation and a 领奖 button until
                // the reward is marked received; rank 0 or 12000 shows the no-reward text and
                // hides the button.
                if (m_ranking > 0 && m_ranking < 10000)
                {
                    m_window.m_lblPromptT.text = string.Format("恭喜你最终排名第{0}名!", m_ranking);
                    m_window.m_lblPromptT.gameObject.SetActive(true);
                    if (m_storageModel.IsReceive())
                    {
                        m_window.m_btnParticipateB.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_window.m_btnParticipateB.gameObject.SetActive(true);
                        m_window.m_lbParConT.text = "领奖";
                    }
                }
                else
                {
                    m_window.m_lblPromptT.text = "活动排名未获得奖励!";
                    m_window.m_lblPromptT.gameObject.SetActive(true);
                    m_window.m_btnParticipateB.gameObject.SetActive(false);
                }
            }
            else
            {
                // Outside the claim phase the button just enters the activity.
                m_window.m_lbParConT.text = "进入活动";
            }

            m_window.m_newUser.SetActive(false);
        }
        else
        {
            // Players without a role see the newUser group instead, whose own participate button
            // sends the random-name request.
            m_window.m_btnParticipateB.gameObject.SetActive(false);
            m_window.m_newUser.SetActive(true);
        }
    }

    /// <summary>
    ///倒计时显示
    /// </summary>
    public static TimeSpan DateDiffDay(DateTime saveT, DateTime nowT)
    {
        // Duration drops the sign, so the result is the gap whichever time is later; e.g. an end 2
        // days 3 hours 10 minutes ahead shows as 2天3小时10分钟 in OnTime.
        TimeSpan startC = new TimeSpan(saveT.Ticks);
        TimeSpan stopC = new TimeSpan(nowT.Ticks);
        return startC.Subtract(stopC).Duration();
    }

    /// <summary>
    /// 响应规则按钮
    /// </summary>
    private void ResponseBtnRule(GameObject go)
    {
        UIRuleMgr.Instance.LoadUI("活动规则", OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer).rule);
    }

    /// <summary>
    /// 响应参与按钮
    /// </summary>
    private void ResponseBtnParticipate(GameObject go)
    {
        if (m_isUid)
        {
            // Same test as RefreshUI, so a click claims exactly when the 领奖 label is shown and
            // enters in every other case.
            if (m_isPrize && !m_storageModel.IsReceive() && m_ranking > 0 && m_ranking < 10000)
            {
                ClaimReward();
            }
            else
            {
                Enter();
            }
        }
        else
        {
            // The reply reaches OnRandNameCallBack, which opens the name-change popup with the
            // suggested name.
            Net.HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 });
        }
    }

    private void Enter()
    {
        // Does nothing while the window is inactive, so a role-created message after Hide does not
        // open the activity.
        if (m_window.gameObject.activeInHierarchy)
        {
            ActiveIntegralRankMgr.Instance.Close();
            UIArderMgr.Instance.LoadUI(Close, UIArderMgr.UIArderType.Treasure);
            UIActiveMgr.Instance.CloseSelf();
        }
    }

    private void OnRandNameCallBack(Net.Message msg)
    {
        if (msg != null)
        {
            CSRandNameRes res = msg.Body<CSRandNameRes>();
            if (res != null && res.RetCode == 0)
            {
                POPMgr.POPWindow(POPMgr.POPTYPE.ChangeName, new string[] { res.Name });
            }
            else
            {
                // A missing body is reported as code -1.
                TipMgr.Instance.SetNetTipInfo(res == null ? -1 : res.RetCode);
            }
        }
    }


    private void ClaimReward()
    {
        ActiveCoolSummerMgr.Instance.GetActiveReward(OnGetActiveReward);
    }

    private void OnGetActiveReward()
    {
        // Only the first reward's type decides: a real item opens the contact form and stays
        // unreceived until that upload succeeds, otherwise every reward is granted and marked
        // received at once.
        if (!m_storageModel.IsReceive())
        {
            List<GoodsFactory.GoodsStandard> goodsInfoList = ActiveCoolSummerMgr.Instance.GetGoodsInfoList();
            if (goodsInfoList[0].GoodsType == GoodsFactory.Types.TFire_TrueItem)
            {
                UIActiveMgr.Instance.UploadPhone("领取奖励", OnClickCommit);
            }
            else
            {
                GoodsFactory.AddGoods(goodsInfoList);
                m_storageModel.SetReceive();
            }
        }
        // A real-world prize counts as received only once the phone number is uploaded.
        if (m_storageModel.IsReceive() && m_window != null)
            m_window.m_btnParticipateB.gameObject.SetActive(false);
    }

    private void OnClickCommit(string phoneNumber, string address)
    {
        CSGetActiveCenterRes.ActiveInfo info = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        List<GoodsFactory.GoodsStandard> goodsInfoList = ActiveCoolSummerMgr.Instance.GetGoodsInfoList();
        // A listener is added per submission and removed by OnUploadPhoneCallback.
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
        // The first reward's id goes into the text description sent with the contact details.
        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_UPLOAD_USER_PHONE_REQ, new CSUploadUserPhoneReq()
        {
            phone_num = phoneNumber,
            address = address,
            active_type = info.type,
            active_id = info.id,
            reward_info = ("清凉一夏排名奖励ID："+ goodsInfoList[0].GoodsID)
        });
    }

    private void OnUploadPhoneCallback(Net.Message msg)
    {
        if (msg != null)
        {
            CSUploadUserPhoneRes res = msg.Body<CSUploadUserPhoneRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    TipMgr.Instance.setTipInfo("上传成功");
                    // Marking received here hides the claim button in later refreshes.
                    m_storageModel.SetReceive();
                    if (m_window != null)
                    {
                        m_window.m_lblPromptT.text = string.Format("恭喜您获得最终排名第{0}名，手机号码已成功上传！", m_ranking);
                        m_window.m_btnParticipateB.gameObject.SetActive(false);
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }

        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
    }

    private void IsGetPhase()
    {
        CSGetActiveCenterRes.ActiveInfo info = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        DateTime RankEndTime = UnGfx.ConvertIntDateTime(m_ActRankInfo.end_time_stamp);
        DateTime endTime = UnGfx.ConvertIntDateTime(info.end_timestamp);

        // The claim phase is strictly after the rank ends and strictly before the activity ends;
        // e.g. rank ending on day 7 and activity on day 10 makes day 8 the claim phase, but not
        // day 11.
        if (DateTime.Compare(m_curTime, RankEndTime) > 0 && DateTime.Compare(m_curTime, endTime) < 0)
        {
            m_isPrize = true;
        }
        else
        {
            m_isPrize = false;
        }
    }

    private void OnTime()
    {
        if (m_window == null)
        {
            return;
        }

        m_curTime = ActiveCoolSummerMgr.Instance.m_curTime;
        
        CSGetActiveCenterRes.ActiveInfo info = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        // The countdown runs to the activity end, not the rank end.
        DateTime endTime = UnGfx.ConvertIntDateTime(info.end_timestamp);
        m_curTime = ActiveCoolSummerMgr.Instance.m_curTime;
        TimeSpan ts = DateDiffDay(endTime, m_curTime);

        m_window.m_lblTimeT.text = string.Format("距活动结束：{0}天{1}小时{2}分钟", ts.Days, ts.Hours, ts.Minutes);

        IsGetPhase(); 
        // Only players with a role ask for their rank; others stay with the new-user view.
        if (m_isUid)
        {
            ActiveCoolSummerMgr.Instance.GetMyRankList(OnRankList);
        }
    }

    private void OnRankList()
    {
        // The rank is taken from the reply's own entry, whatever RetCode the reply carried.
        m_ranking = ActiveCoolSummerMgr.Instance.m_rankingInfo.my_rank.rank;
        ShowRankList(ActiveCoolSummerMgr.Instance.m_rankingInfo);
        RefreshUI();
    }

    private void ShowRankList(CSQueryRankRes res)
    {
        // The leaderboard opens only while this window is active in the hierarchy.
        if (m_window != null && m_window.gameObject.activeInHierarchy)
        {
            ActiveIntegralRankMgr.Instance.Show(res);
        }
    }

    private void RequestServerTime()
    {
        ActiveCoolSummerMgr.Instance.GetServerTime(OnTime);
    }
}
