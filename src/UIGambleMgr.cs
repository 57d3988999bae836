/*
 * Singleton controller for a two-tab gamble screen. "active1" draws on the server and costs one
 * item 5001; "active2" draws locally from the lottery table and costs 500 diamonds. LoadUI loads
 * the prefab, and GambleLoaded hooks buttons, network replies and effect events before showing the
 * requested tab. A draw sets GambleEffect.isRun and stopIndex; when the marquee ends,
 * AnimOverAction shows the reward popup for the selected tab after half a second. The draw count
 * persists in local storage and goes out with each server draw, and CloseSelf unhooks everything
 * and drops the singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using tf;
using System;
using System.Text;
using LuaInterface;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

public class UIGambleMgr
{
    /// <summary>
    /// Created lazily by Instance and cleared in CloseSelf, so fields such as gotLotterys and
    /// validDraw last only until the screen closes.
    /// </summary>
    private static UIGambleMgr instance;


    /// <summary>
    /// Null until GambleLoaded and again after CloseSelf; handlers use it unchecked, relying on
    /// listeners being attached only while it is set.
    /// </summary>
    private UIGamble gamble;
    /// <summary>
    /// Set before the asynchronous prefab load finishes, so a second LoadUI during loading is
    /// ignored.
    /// </summary>
    private bool isExist = false;
    private System.Action loadFinish;

    //Gamble
    private Gamble gambles;
    /// <summary>
    /// Latest active-info reply; its Head.timestamp serves as the current time in TurnChallenge.
    /// </summary>
    private Message activeMessage;
    private DrawInfo validDraw;//具体信息
    private List<JackpotGoodsInfo> curGoodsList;//盘子抽奖内容
    /// <summary>
    /// Toggle of the tab on screen; its name keys gambles.GambleDatas and picks the branch in every
    /// tab switch.
    /// </summary>
    private GameObject selectObj;

    private StorageModel GambleModel;
    private int gambleTimes;//抽奖次数

    private JackpotGoodsInfo gotReward;//当前抽奖结果(网络)

    /// <summary>
    /// 1 opens the first tab and 2 the second; other values open no tab.
    /// </summary>
    private int firstClick;//第一次打开界面左侧方向


    //电话回访
    private GoodsFactory.GoodsStandard gotGoods;


    /// <summary>
    /// 本地奖励时显示的奖励对象
    /// </summary>
    private GoodsFactory.GoodsStandard[] gotGoodsArray;
    /// <summary>
    /// Local tab prize rows, queried once per manager instance and then reused.
    /// </summary>
    private List<Lottery> gotLotterys;//当前(本地)

    private UIGambleMgr()
    {
        gambles = new Gamble();
        GambleModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_GambleTimes);
        // An empty or unset saved value starts the count at 0.
        gambleTimes = (!string.IsNullOrEmpty(GambleModel.SaveValue)) ? int.Parse(GambleModel.SaveValue) : 0;
    }

    public static UIGambleMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIGambleMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// Every += here has a matching -= in RemoveListener. The static GambleEffect and
    /// LevelRewardActionMgr events would otherwise keep calling a closed manager.
    /// </summary>
    void AddListener()
    {
        UIEventListener.Get(gamble.activeOne).onClick += ShowDrawInfo;
        UIEventListener.Get(gamble.activeTwo).onClick += ShowDrawInfo;
        UIEventListener.Get(gamble.btnStart).onClick += StartGamble;
        UIEventListener.Get(gamble.btnGambleTwoStart).onClick += StartGamble;
        UIEventListener.Get(gamble.btnTurn).onClick += TurnChallenge;

        HttpHelper.HH.AddListener(CSCmdType.CS_LUCK_DRAW_RES, GambleResult);
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVEINFO_RES, OnGetNetGambleOne);

        GambleEffect.MarqueePlayOver += AnimOverAction;

        LevelRewardActionMgr.GetAwardSuc += PhoneUpload;

    }

    void RemoveListener()
    {
        UIEventListener.Get(gamble.activeOne).onClick -= ShowDrawInfo;
        UIEventListener.Get(gamble.activeTwo).onClick -= ShowDrawInfo;
        UIEventListener.Get(gamble.btnStart).onClick -= StartGamble;
        UIEventListener.Get(gamble.btnGambleTwoStart).onClick -= StartGamble;
        UIEventListener.Get(gamble.btnTurn).onClick -= TurnChallenge;

        HttpHelper.HH.RemoveListener(CSCmdType.CS_LUCK_DRAW_RES, GambleResult);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVEINFO_RES, OnGetNetGambleOne);

        GambleEffect.MarqueePlayOver -= AnimOverAction;

        LevelRewardActionMgr.GetAwardSuc -= PhoneUpload;
    }

    void OnGetNetGambleOne(Message msg)
    {
        // A nonzero RetCode only shows a network tip; activeMessage and validDraw keep their old
        // values.
        if (msg == null) return;
        CSGetActiveInfoRes body = msg.Body<CSGetActiveInfoRes>();
        if (body != null)
        {
            if (body.RetCode == 0)
            {
                activeMessage = msg;
                ActivityInit();
                // Without a running draw (state other than 2) ShowDrawInfo would ask again at once.
                if (validDraw != null)
                    ShowDrawInfo(selectObj);
            }
            else
            {
                TipMgr.Instance.SetNetTipInfo(body.RetCode);
            }
        }
    }

    /// <summary>
    /// Refreshes the key count label and the red dot, which shows only while at least one item 5001
    /// is held.
    /// </summary>
    public void TurnChallenge()
    {
        gamble.lblKeyCount.text = "拥有：" + ItemMgr.Instance.GetItemNum(5001);
        gamble.btnStart.transform.Find("dot").gameObject.SetActive(ItemMgr.Instance.GetItemNum(5001) > 0);
    }

    /// <summary>
    /// Opens the challenge screen inside a seven-day window. The stored value is empty before the
    /// first open, -1 after the window ended, otherwise the start day as a yyyyMMdd number. A start
    /// six days before the server time gives Days 6 and opens the screen; seven or more shows the
    /// tip and stores -1.
    /// </summary>
    void TurnChallenge(GameObject go)
    {
        // The time comes from the server message header, not the device clock, so activeMessage
        // must already be set.
        DateTime time = UnGfx.ConvertIntDateTime(activeMessage.Head.timestamp);
        int timeNow = int.Parse(time.ToString("yyyyMMdd"));

        StorageModel timeModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime);

        if (string.IsNullOrEmpty(timeModel.SaveValue))
        {
            // The start day is saved only in the callback run once the challenge UI has loaded.
            UIActiveChallengeMgr.Instance.LoadUI(() =>
            {
                timeModel.SaveValue = timeNow.ToString();
                timeModel.Save();
            }, (int)activeMessage.Head.timestamp);
        }
        else
        {
            int startTimeNow = int.Parse(timeModel.SaveValue);

            if (startTimeNow == -1)
            {
                TipMgr.Instance.setTipInfo("等待下次活动开启");
                return;
            }

            // The round trip through a yyyy-MM-dd string gives midnight of the start day, so
            // daySpan counts whole days from that midnight.
            string recordTime = DateTime.ParseExact(startTimeNow.ToString(), "yyyyMMdd", null).ToString("yyyy-MM-dd");

            DateTime recordDate = Convert.ToDateTime(recordTime);
            TimeSpan daySpan = time - recordDate;
            if (daySpan.Days >= 7)
            {
                TipMgr.Instance.setTipInfo("等待下次活动开启");
                timeModel.SaveValue = (-1).ToString();
                timeModel.Save();
                return;
            }
            else
            {
                UIActiveChallengeMgr.Instance.LoadUI(null, (int)activeMessage.Head.timestamp);
            }
        }
    }

    public void LoadUI(System.Action action, Message msg, int click = 1)
    {
        // msg may be null; the first tab then requests the active info itself.
        if (isExist) return;

        isExist = true;
        firstClick = click;
        loadFinish = action;
        activeMessage = msg;//添加时初始化

        UIManager.Instance.LoadUI("UI/Prefab/Gamble", GambleLoaded);

    }

    /// <summary>
    /// Listeners are added before the first tab is shown, so a request sent from ShowDrawInfo
    /// already has its reply handler.
    /// </summary>
    void GambleLoaded(UIBase obj)
    {
        gamble = obj as UIGamble;
        gamble.top.Awake();
        gamble.top.SetReturn(ReturnMain);

        if (loadFinish != null)
            loadFinish();

        AddListener();
        ActivityInit();
        if (firstClick == 1)
        {
            ShowDrawInfo(gamble.activeOne);
        }
        else if (firstClick == 2)
        {
            ShowDrawInfo(gamble.activeTwo);
        }
    }

    #region 抽奖
    void ActivityInit()
    {
        // curGoodsList is reset, but validDraw is replaced only when state is 2; otherwise the
        // earlier value stays, null on a fresh instance.
        if (activeMessage != null)
        {
            curGoodsList = new List<JackpotGoodsInfo>();
            if (activeMessage.Body<CSGetActiveInfoRes>().state == 2)
            {
                validDraw = activeMessage.Body<CSGetActiveInfoRes>().draw_info;
            }
        }
    }

    private void ShowDrawInfo(GameObject go)
    {
        int i;
        // The toggle is forced on only when switching to a differently named tab.
        if (selectObj == null || selectObj.name != go.name)
        {
            selectObj = go;
            selectObj.GetComponent<UIToggle>().Set(true);
        }
        switch (go.name)
        {
            case "active1"://网络
                if (validDraw != null)
                {

                    curGoodsList = validDraw.jockpots_list;

                    if (curGoodsList != null)
                    {
                        for (i = 0; i < curGoodsList.Count; i++)
                        {
                            int index = curGoodsList[i].grid_id;
                            // grid_id is 1-based, so grid_id 1 fills items[0].
                            gamble.items[index - 1].InitData(curGoodsList[i]);
                        }
                    }

                    gamble.gambleOne.SetActive(true);
                    gamble.gambleTwo.SetActive(false);
                    UIHelper.SetTexture(gamble.bgTxt, "UI/Texture/diban_chou1", false);

                    gamble.lblKeyCount.text = "拥有：" + ItemMgr.Instance.GetItemNum(5001);
                    gamble.btnStart.transform.Find("dot").gameObject.SetActive(ItemMgr.Instance.GetItemNum(5001) > 0);

                }
                else
                {
                    //请求活动信息
                    CSGetActiveInfoReq req = new CSGetActiveInfoReq();
                    req.active_type = (int)EnmActiveType.EnmActiveTypeLottery;
                    // The reply goes to OnGetNetGambleOne, which calls ActivityInit and then, with a
                    // running draw, this method again to draw the tab.
                    HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, req);
                }
                break;
            case "active2"://本地
                if (gotLotterys == null)
                {
                    // Rows are queried by the type configured for this tab name; row i fills cell
                    // i.
                    gotLotterys = GetGambleAward(gambles.GambleDatas[selectObj.name].type);
                }
                for (i = 0; i < gotLotterys.Count; i++)
                {
                    gamble.items[i].InitData(gotLotterys[i]);
                }

                gamble.gambleOne.SetActive(false);
                gamble.gambleTwo.SetActive(true);
                UIHelper.SetTexture(gamble.bgTxt, "UI/Texture/diban_chou5", false);
                break;
        }
    }


    void StartGamble(GameObject go)
    {
        // The way configured for the selected tab name, not the tab name alone, chooses between
        // server and local drawing.
        if (gambles.GambleDatas[selectObj.name].way == GambleWay.Net)
        {
            if (string.Equals(selectObj.name, "active1"))
            {
                if (ItemMgr.Instance.GetItemNum(5001) >= 1)
                {
                    CSDrawReq req = new CSDrawReq();
                    req.active_id = validDraw.active_id;
                    req.active_type = (int)EnmActiveType.EnmActiveTypeLottery;
                    // Sends the locally stored count of successful draws.
                    req.draw_times = gambleTimes;
                    HttpHelper.HH.SendMsg(CSCmdType.CS_LUCK_DRAW_REQ, req);
                }
                else
                {
                    // Without a key the challenge screen is opened instead of drawing.
                    TurnChallenge(null);
                }
            }

        }
        else
        {
            switch (selectObj.name)
            {
                case "active2"://本地
                    // Without 500 diamonds a payment popup is requested and nothing is drawn.
                    if (CurrencyMgr.Instance.CanCostDiamond(500))
                    {
                        DataStatistics.StatisticsLottery("game_item");
                        LocalGambleOne();
                    }
                    else//价格与钱不匹配请求支付
                    {
                        SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29),
                                                  SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney),
                                                  LevelPatternMgr.Instance.GetNormalLevelID());
                    }
                    break;
            }

        }

    }


    void GambleResult(Message msg)
    {
        if (msg == null) return;
        CSDrawRes body = msg.Body<CSDrawRes>();
        // Only status 0 is handled; other replies change nothing and the screen stays clickable.
        if (body != null && body.status == 0)
        {
            DataStatistics.StatisticsLottery("telephone_fare");
            gotReward = body.jockpot;
            //处理货币
            GoodsFactory.GoodsStandard reward = new GoodsFactory.GoodsStandard();
            reward.GoodsID = gotReward.goods_id;
            reward.GoodsType = (GoodsFactory.Types)gotReward.goods_type;
            reward.Number = gotReward.goods_num;
            //已拥有的角色或枪械给重复奖励
            if ((reward.GoodsType == GoodsFactory.Types.TFire_Role && RoleMgr.Instance.HaveRole(reward.GoodsID))
                || (reward.GoodsType == GoodsFactory.Types.TFire_Gun && GunMgr.Instance.HaveGun(reward.GoodsID)))
            {
                reward.GoodsID = gotReward.repeated_id;
                reward.GoodsType = (GoodsFactory.Types)gotReward.repeated_type;
                reward.Number = gotReward.repeated_num;
            }
            // ShowResult shows what was given.
            gotGoods = reward;
            // A TrueItem is not added to the inventory; ShowResult routes it to the phone form
            // instead.
            if (reward.GoodsType != GoodsFactory.Types.TFire_TrueItem)
            {
                GoodsFactory.AddGoods(reward);
            }

            // Counted and saved only after a successful reply, so the next request sends the new
            // value.
            gambleTimes++;
            GambleModel.SaveValue = gambleTimes.ToString();
            GambleModel.Save();

            //处于同一个时间点，当减少的时候刷新数据·
            ItemMgr.Instance.UseItem(5001, 1);
            gamble.btnStart.transform.Find("dot").gameObject.SetActive(ItemMgr.Instance.GetItemNum(5001) > 0);


            switch (selectObj.name)
            {
                case "active1"://网络
                    gamble.lblKeyCount.text = "拥有：" + ItemMgr.Instance.GetItemNum(5001);
                    break;
            }
            // forbidClick blocks input until the result coroutine hides it. stopIndex is grid_id
            // minus 1, the cell ShowDrawInfo filled for that entry.
            gamble.forbidClick.SetActive(true);
            GambleEffect.isRun = true;
            GambleEffect.stopIndex = (body.jockpot.grid_id - 1);
        }
    }

    void AnimOverAction()
    {
        // The tab selected when the animation ends picks the result display.
        switch (selectObj.name)
        {
            case "active1"://网络
                Client.StartMonoCoroutine(ShowResult());
                break;
            case "active2"://本地
                Client.StartMonoCoroutine(ShowLocalResult());
                break;
        }
    }


    System.Collections.IEnumerator ShowLocalResult()
    {
        // A half-second pause after the marquee, then input is unblocked and the rewards granted
        // in LocalGambleOne are shown.
        yield return new WaitForSeconds(0.5f);

        gamble.forbidClick.SetActive(false);
        GambleEffect.lastEffect.SetActive(false);
        if (gotGoodsArray != null)
        {
            UIRewardMgr.Instance.LoadUIByReward(gotGoodsArray, null);
        }
        Client.StopMonoCoroutine(ShowLocalResult());
    }

    System.Collections.IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(0.5f);

        gamble.forbidClick.SetActive(false);
        if (GambleEffect.lastEffect != null)
        {
            GambleEffect.lastEffect.SetActive(false);
        }
        // gotReward is set only by a successful server reply; without one no popup appears.
        if (gotReward != null)
        {
            GoodsFactory.GoodsStandard[] goods = new GoodsFactory.GoodsStandard[1];

            goods[0] = gotGoods;
            if (goods[0].GoodsType != GoodsFactory.Types.TFire_TrueItem)
            {
                UIRewardMgr.Instance.LoadUIByReward(goods, null);
            }
            else
            {
                gotGoods = goods[0];
                // For a TrueItem the popup gets LoadPhoneUI as its callback, so the phone form
                // follows it.
                UIRewardMgr.Instance.LoadUIByReward(goods, LoadPhoneUI);
            }
        }
        Client.StopMonoCoroutine(ShowResult());
    }

    void LoadPhoneUI()
    {
        // Uses the active id of the current draw.
        LevelRewardActionMgr.Instance.LoadPhoneUI(gotGoods, (int)EnmActiveType.EnmActiveTypeLottery, validDraw.active_id, "抽奖活动");
    }

    void PhoneUpload()
    {
        // Runs on LevelRewardActionMgr.GetAwardSuc and closes the phone form.
        LevelRewardActionMgr.Instance.ClosePhone();
    }

    #endregion

    #region 退出
    void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI();
    }

    /// <summary>
    /// Teardown runs only when the screen was loaded; isExist is cleared either way so LoadUI works
    /// again.
    /// </summary>
    public void CloseSelf()
    {
        if (gamble != null)
        {
            RemoveListener();
            gambles.Dispose();
            gamble.Close(20);
            gamble = null;
            // Dropping the singleton makes the next Instance build a new manager that rereads the
            // saved draw count.
            instance = null;
            GambleModel = null;
        }
        isExist = false;
    }
    #endregion

    #region 获取本地抽奖信息

    //Step1 获取当前活动产生抽奖结果
    public List<Lottery> GetGambleAward(int type)
    {
        // Selects all rows whose activeType equals the given integer.
        StringBuilder builder = StringBuilderCache.Acquire(256);
        builder.Append("select * from ");
        builder.Append(Lottery.tableName);
        builder.Append(" where activeType = ");
        builder.Append(type);
        string sql = StringBuilderCache.GetStringAndRelease(builder);
        return DataCenter.Instance.LotteryDB.Query(sql);
    }

    //Step2 选择一个结果
    public Lottery GetGambleResult(int type)
    {
        StringBuilder builder = StringBuilderCache.Acquire(256);
        builder.Append("select * from ");
        builder.Append(Lottery.tableName);
        builder.Append(" where activeType = ");
        builder.Append(type);
        string sql = StringBuilderCache.GetStringAndRelease(builder);
        List<Lottery> datas = DataCenter.Instance.LotteryDB.Query(sql);


        // Turns the weights into running totals: weights 10, 30, 60 give blocks 10, 40, 100.
        int sumWeight = 0;
        int[] weightBlock = new int[datas.Count];

        for (int i = 0; i < datas.Count; i++)
        {
            sumWeight += datas[i].weight;
            weightBlock[i] = sumWeight;
        }

        // Random.Range with int arguments excludes the upper bound, so the roll is 1 to sumWeight;
        // with the example, 25 picks the second row.
        int proportion = UnityEngine.Random.Range(1, sumWeight + 1);

        for (int i = 0; i < datas.Count; i++)
        {
            if (proportion <= weightBlock[i])
            {
                return datas[i];
            }
        }
        // Reached only when no block matched the roll.
        return null;
    }

    //Process
    public void LocalGambleOne()
    {
        // Diamonds are spent and the reward granted before the animation starts; the popup only
        // displays them.
        gamble.forbidClick.SetActive(true);
        CurrencyMgr.Instance.UseDiamond(500);
        Lottery lottery = GetGambleResult(gambles.GambleDatas[selectObj.name].type);

        GoodsFactory.GoodsStandard[] reward;
        // A positive boxtype is converted by LotteryMgr; otherwise the row's rewardId is looked up
        // in RewardDB.
        if (lottery.boxtype > 0)
        {
            reward = LotteryMgr.Instance.TransTheResults((LotteryMgr.rewardType)lottery.boxtype);
        }
        else
        {
            reward = GoodsFactory.RewardConvertGoods(DataCenter.Instance.RewardDB[lottery.rewardId]);
        }
        gotGoodsArray = reward;
        GoodsFactory.AddGoods(reward);

        GambleEffect.isRun = true;
        // activeTab is 1-based, like grid_id on the server tab.
        GambleEffect.stopIndex = (lottery.activeTab - 1);
    }

    #endregion

    #region Api
    public bool GetIsExist()
    {
        return isExist;
    }
    #endregion

}
