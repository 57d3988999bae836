/*
 * Builds the fragment and material source panel and routes the player from it to the game mode
 * that yields the item. SetCurItemData or SetCurGunData fills the header and hands the
 * comma-separated source list to CreateItems, which reuses pooled rows and writes each row's level
 * ID into its name. A row click reaches TurnLevel, which stores the chosen mode in levelType and
 * starts a chain of server requests. Later response handlers read levelType and the header label
 * to pick the next step and the close callback. OnEnable and OnDisable attach the long-lived
 * listeners, while the server-time, rank and scuffle-box handlers add their own listener before
 * sending and remove it when they run.
 */
using System.Collections.Generic;
using TFW;
using Net;
using tf;
using UnityEngine;
using System;
using UnityEngine.UI;
using ProtoBuf;


/// <summary>
/// 碎片界面
/// </summary>
public class UIPiece : UIBase
{
    /// <summary>
    /// Its text is also read later as a mode flag: the material marker written by SetCurItemData
    /// makes the close callbacks use CloseEquipAndPiece instead of CloseStorageAndPiece.
    /// </summary>
    UILabel itemName;//名称
    UILabel weaponName;//武器名字
    UILabel pieceNumber;//拥有碎片数量
    UITexture weaponTxt;//武器图片

    public UIButton btnClose;//关闭界面按钮

    UIScrollView scrollView;
    UIGrid grid;
    /// <summary>
    /// Template row that CreateItems clones into the grid for each source entry.
    /// </summary>
    GameObject pieceItem;
    /// <summary>
    /// Pool of cloned rows. It only grows, and rows beyond the current source list are hidden
    /// rather than destroyed.
    /// </summary>
    List<GameObject> itemList;

    public GameObject btnGotoLottery;
    public UILabel lotteryName;
    public UILabel lotteryTitle;

    /// <summary>
    /// Mode picked by the last TurnLevel call, kept here because OnServerTimeRes and
    /// OnQueryMyRankRes run later and branch on it.
    /// </summary>
    private int levelType;
    /// <summary>
    /// 是否需要对描述做特殊处理
    /// </summary>
    private bool needUniqueOp = false;
    public UIPiece()
    {
    }
    void Awake()
    {
        
        // Base setup runs before InitComp, so the controls are found only after UIBase has
        // finished its own Awake work.
        base.Awake();
        InitComp();
    }

    /// <summary>
    /// 初始化控件
    /// </summary>
    void InitComp()
    {
        // Each Find path must match the prefab hierarchy; if a child is missing, Find returns null
        // and the GetComponent call throws.
        itemName = transform.Find("title/Label2").GetComponent<UILabel>();
        weaponName = transform.Find("title/Label").GetComponent<UILabel>();
        weaponTxt = transform.Find("weapon_icon").GetComponent<UITexture>();
        pieceNumber = transform.Find("count").GetComponent<UILabel>();
      
        scrollView=transform.Find("scroll").GetComponent<UIScrollView>();
        grid=transform.Find("scroll/grid").GetComponent<UIGrid>();
        pieceItem = transform.Find("scroll/grid/item").gameObject;
        btnClose = transform.Find("btn_close").GetComponent<UIButton>();

        btnGotoLottery = transform.Find("scroll/grid/Lottery/btn_goto").gameObject;
        lotteryName=transform.Find("scroll/grid/Lottery/difficulty").GetComponent<UILabel>();
        lotteryTitle=transform.Find("scroll/grid/Lottery/title").GetComponent<UILabel>();

        // Both buttons get click handlers once here, so calling InitComp again would attach a
        // second handler.
        UIHelper.AddClickCallbackSelf(btnClose.transform, CloseUI);
        UIHelper.AddClickCallbackSelf(btnGotoLottery.transform, GotoLottery);

       
        itemList = new List<GameObject>();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="go">UI对象</param>
    void CloseUI(GameObject go)
    {
        // Only hides the panel; hiding triggers OnDisable, which drops the four long-lived network
        // listeners.
        gameObject.SetActive(false);
    }

    private void CloseStorageAndPiece()
    {
        // The pending turn callback runs at most once, because it is cleared right after it is
        // invoked; then the storage and piece managers close.
        if (PieceMgr.OnTurnCall != null)
        {
            PieceMgr.OnTurnCall();
            PieceMgr.OnTurnCall = null;
        }
        StorageMgr.Instance.CloseSelf();
        PieceMgr.Instance.Close();
    }

    public void CloseEquipAndPiece()
    {
        // Same as CloseStorageAndPiece, except that it closes the equipment manager instead of
        // storage; it is used when the header shows the material marker.
        if (PieceMgr.OnTurnCall != null)
        {
            PieceMgr.OnTurnCall();
            PieceMgr.OnTurnCall = null;
        }
        EquipMentMgr.Instance.CloseSelf();
        PieceMgr.Instance.Close();
    }

    /// <summary>
    /// 前往抽奖
    /// </summary>
    private void GotoLottery(GameObject go)
    {
        // The request reuses the active-info message that PVP uses, so both replies arrive at
        // ReceivePVPActive and are told apart by active_type.
        CSGetActiveInfoReq active = new CSGetActiveInfoReq();
        // Selects lottery data. The response goes to ReceivePVPActive.
        active.active_type = (int)EnmActiveType.EnmActiveTypeLottery;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, active);
    }


    /// <summary>
    /// 设置界面信息,现用于材料界面
    /// </summary>
    /// <param name="item">item.</param>
    public void SetCurItemData(Items item)
    {
        weaponName.text = item.name;
        itemName.text = "【材料】";
        // The shown count is the player's current holding of this item ID, read from ItemMgr.
        pieceNumber.text = ItemMgr.Instance.GetItemNum(item.id).ToString();

        UIHelper.SetTexture(weaponTxt, item.pic, true);

        // These four IDs switch CreateItems to its special story-row text; every other ID clears
        // the flag.
        if (item.id == 3001 || item.id == 2015 || item.id == 2019 || item.id == 2023)
        {
            // SetCurGunData never writes this flag, so after a gun is shown it keeps the value
            // from the last SetCurItemData call.
            needUniqueOp = true;
        }
        else
        {
            needUniqueOp = false;
        }

        // An item with no get string produces an empty list, so CreateItems hides every pooled
        // row.
        if (item != null && !string.IsNullOrEmpty(item.get))
        {
            string[] levelArray = item.get.Split(',');
            CreateItems(levelArray);
        }
        else
        {
            CreateItems(new string[0]);
        }
    }
    /// <summary>
    /// 设置界面信息,现用于武器
    /// </summary>
    /// <param name="gun">Gun.</param>
    public void SetCurGunData(GunData gun)
    {
        if (gun != null)
        {
            weaponName.text = gun.WeaponConfig.weaponName;
            // The piece count uses the goods ID of the first entry parsed from the weapon's
            // weaponPieces cost string.
            pieceNumber.text = ItemMgr.Instance.GetItemNum(GoodsFactory.GetCostGoods(gun.WeaponConfig.weaponPieces)[0].GoodsID).ToString();

            UIHelper.SetTexture(weaponTxt, gun.WeaponConfig.weaponPic,400,200);
        }
            // Source levels for a gun come from the ItemsDB entry keyed by the weapon ID. Only the
            // header fields depend on the null check above, and itemName is not changed here.
            Items obtainWay = gun != null ? DataCenter.Instance.ItemsDB[gun.WeaponID] : null;
            if (obtainWay != null && !string.IsNullOrEmpty(obtainWay.get))
            {
                
                string[] levelArray = obtainWay.get.Split(',');
                CreateItems(levelArray);
            }
            else
            {
                CreateItems(new string[0]);
            }
    }
    /// <summary>
    /// 创建碎片武器列表
    /// </summary>
    ///<param name="levelArray">levelID集合,‘666’表示活动中心ID</param>
    void CreateItems(string[] levelArray)
    {
        // Only the shortfall is cloned. For example, 5 pooled rows and 7 IDs give 2 new rows,
        // while 5 rows and 3 IDs give -2, so no rows are added.
        int cellNum = levelArray.Length - itemList.Count;


        for (int i = 0; i < cellNum; i++)
        {
            // Each clone's btn_goto button calls TurnLevel, which reads the level ID from the
            // clone's name.
            GameObject obj = NGUITools.AddChild(grid.gameObject, pieceItem);
            itemList.Add(obj);
            UIHelper.AddClickCallbackSelf(obj.transform.Find("btn_goto"), TurnLevel);
        }
      

        // Rows are filled by index. A pooled row whose level type matches none of the branches
        // below keeps the difficulty text it had before.
        for (int i = 0; i < levelArray.Length; i++)
        {
            itemList[i].SetActive(true);
            // The code treats the literal 666 as the activity-center entry, so that row gets fixed
            // text and no level lookup.
            if (string.Equals(levelArray[i], "666"))//活动中心ID
            {
                itemList[i].transform.Find("difficulty").GetComponent<UILabel>().text = "【活动中心】";
                itemList[i].transform.Find("title").GetComponent<UILabel>().text ="累计充值活动可获取";
            }
            else
            {
                // Any other entry must parse as an integer, or int.Parse throws.
                LevelAttr data = DataCenter.Instance.LevelAttrDB[int.Parse(levelArray[i])];
                if (data.levelType == (int)LevelType.Level_Normal_Type)
                {
                    itemList[i].transform.Find("difficulty").GetComponent<UILabel>().text = "【剧情模式】";
                }
                else if (data.levelType == (int)LevelType.Level_Endless_Type || data.levelType == (int)LevelType.Level_Boss_type)
                {
                    itemList[i].transform.Find("difficulty").GetComponent<UILabel>().text = "【挑战模式】";
                }
                else if (data.levelType == (int)LevelType.Level_PVP_Type || data.levelType == (int)LevelType.Level_Melee_type)
                {
                    itemList[i].transform.Find("difficulty").GetComponent<UILabel>().text = "【竞技模式】";
                }
                else if (data.levelType == (int)LevelType.Level_Treasure_Type || data.levelType == (int)LevelType.Level_Weapon_Master)
                {
                    itemList[i].transform.Find("difficulty").GetComponent<UILabel>().text = "【休闲模式】";
                }
                // When the flag is set, story rows show fixed text chosen by the current
                // weaponName text instead of the level name; non-story rows still use
                // GetLevelName.
                if (needUniqueOp)
                    {
                        if (data.levelType == (int)LevelType.Level_Normal_Type)
                        {
                            string _labelContent = string.Empty;
                            switch (weaponName.text)
                            {
                                case "勋章":
                                    _labelContent = "所有剧情模式均掉落";
                                    break;
                                case "八一金勋章":
                                    _labelContent = "普通剧情关卡";
                                    break;
                                default:
                                    _labelContent = "困难关卡内均掉落";
                                    break;
                            }
                            
                            itemList[i].transform.Find("title").GetComponent<UILabel>().text =_labelContent;
                        }
                        else
                        {
                            itemList[i].transform.Find("title").GetComponent<UILabel>().text = GetLevelName(data);
                        }
                    }
                    else
                    {
                        itemList[i].transform.Find("title").GetComponent<UILabel>().text = GetLevelName(data);
                    }
                
            }

            // The row's name carries the raw ID. TurnLevel parses it from the button's parent, so
            // this must stay the level ID string.
            itemList[i].name = levelArray[i];
        }
        // Rows past the new list length are hidden. With 5 pooled rows and 3 IDs, rows 3 and 4 are
        // turned off.
        for (int i = levelArray.Length; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }

        // The grid is re-laid out after rows are shown or hidden, and then the scroll view is
        // reset to its start.
        grid.Reposition();

        scrollView.ResetPosition();
    }
   /// <summary>
    /// 跳转到各种关卡
   /// </summary>
   /// <param name="go">go.</param>
    void TurnLevel(GameObject go)
    {
        // The clicked button's parent is the row that CreateItems named with its level ID.
        int sourceId = int.Parse(go.transform.parent.name);
        // The activity-center entry skips the level table and asks the server for activity-center
        // data; OnTurnActive handles the reply.
        if (sourceId == 666)
        {
            HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_CENTER_REQ, new CSGetActiveCenterReq { action_type = 2 });
        }
        else 
        {
        // The level type from the table picks the branch. Field, guard and unlisted types do
        // nothing.
        LevelAttr data = DataCenter.Instance.LevelAttrDB[sourceId];
        LevelType levelType = (LevelType)data.levelType;

        switch (levelType)
        {
            case LevelType.Level_Field_Type:
                break;
            case LevelType.Level_Normal_Type:

                // Story levels open at once. From the material view, the special-op items open the
                // story UI without a target level; all other items open it at sourceId.
                this.levelType = (int)LevelType.Level_Normal_Type;
     
                if (itemName.text.Equals("【材料】"))
                {
                    if (needUniqueOp)
                    {
                        UIStoryLevelMgr.Instance.LoadUI(CloseEquipAndPiece);
                    }
                    else
                    {
                        UIStoryLevelMgr.Instance.LoadUI(CloseEquipAndPiece,sourceId);
                    }
                   
                }
                else
                {
                 
                    UIStoryLevelMgr.Instance.LoadUI(CloseStorageAndPiece, sourceId);
                }

                break;
            case LevelType.Level_Endless_Type:

                this.levelType = (int)LevelType.Level_Endless_Type;

                // The unlock check must pass before anything is sent. New users get a random-name
                // request, whose reply opens the rename popup, instead of entering the mode.
                if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Endless_Type, true))
                {
                    // For returning players, endless mode starts with a server-time request;
                    // OnServerTimeRes then continues based on levelType.
                    if (UserMgr.Instance.IsNewUser())
                    {
                        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq { Sex = 1 });
                    }
                    else
                    {
                        RequestServerTime();

                    }
                }

                break;
            case LevelType.Level_Guard_Type:
                break;
            case LevelType.Level_PVP_Type:
                this.levelType = (int)LevelType.Level_PVP_Type;
                if (LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type, true))
                {
                    if (UserMgr.Instance.IsNewUser())
                    {
                        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq { Sex = 1 });
                    }
                    else
                    {
                        RequestPVPActive();
                    }
                }

                break;
            case LevelType.Level_Treasure_Type:

                this.levelType = (int)LevelType.Level_Treasure_Type;

                // Treasure mode opens straight away, and the close callback depends on whether the
                // header shows the material marker.
                if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Treasure_Type, true))
                {
                    if (itemName.text.Equals("【材料】"))
                    {
                        UIArderMgr.Instance.LoadUI(CloseEquipAndPiece, UIArderMgr.UIArderType.Treasure);

                    }
                    else
                    {
                        UIArderMgr.Instance.LoadUI(CloseStorageAndPiece, UIArderMgr.UIArderType.Treasure);
                    }
                }

                break;
            case LevelType.Level_Melee_type:
			    
                this.levelType = (int)LevelType.Level_Melee_type;

                if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Melee_type, true))
                {
                    if (UserMgr.Instance.IsNewUser())
                    {
                        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq { Sex = 1 });
                    }
                    else
                    {
                        RequestPVPActive();
                    }
                }
                break;
            case LevelType.Level_Boss_type:
                this.levelType = (int)LevelType.Level_Boss_type;
                if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Boss_type, true))
                {
                    if (UserMgr.Instance.IsNewUser())
                    {
                        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq { Sex = 1 });
                    }
                    else
                    {
                        RequestServerTime();

                    }
                }
                break;
            case LevelType.Level_GunKing_type:
                // Unlike the other modes, the unlock check is not done here; it happens inside
                // GotoGunKingMode, after the new-user branch.
                this.levelType = (int)LevelType.Level_GunKing_type;
                if (UserMgr.Instance.IsNewUser())
                {
                    HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq { Sex = 1 });
                }
                else
                {
                    GotoGunKingMode();
                }
                break;
            case LevelType.Level_Weapon_Master:


                this.levelType = (int)LevelType.Level_Weapon_Master;

                if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Weapon_Master, true))
                {
                     // The match type is set before the PVP UI loads in master mode, and this path
                     // always closes with CloseStorageAndPiece.
                     MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Master);
                     UIPVPMgr.Instance.LoadUI(CloseStorageAndPiece, UIPVPMgr.UIPVPType.Master);
                }
                      
                break;
            default:
                break;


            }
        }
    }

    /// <summary>
    /// 请求PVP活动数据
    /// </summary>
    private void RequestPVPActive()
    {
        // The PVP path continues in ReceivePVPActive, then RequestMyPVPRank and OnQueryMyRankRes,
        // where levelType separates ranked PVP from melee.
        CSGetActiveInfoReq active = new CSGetActiveInfoReq();
        // Selects PVP data. The response goes to ReceivePVPActive.
        active.active_type = (int)EnmActiveType.EnmActiveTypePvp;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, active);
    }
    private void OnEnable()
    {
        // These four listeners stay attached only while the panel is active, so replies that
        // arrive after CloseUI are not handled here.
        HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes);
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVE_CENTER_RES, OnTurnActive);
    }
    private void OnDisable()
    {
        // Listeners added by RequestServerTime, OnNetJudge or the melee step are not removed here;
        // each one is removed in its own handler.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVE_CENTER_RES, OnTurnActive);

    }
    /// <summary>
    /// 接受活动中心数据
    /// </summary>
    /// <param name="msg"></param>
    private void OnTurnActive(Message msg)
    {
        if (msg != null)
        {
            // On success the activity-center data is stored with the message timestamp before the
            // activity UI loads; on failure the return code is shown as a tip.
            CSGetActiveCenterRes res = msg.Body<CSGetActiveCenterRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    //活动中心数据初始化
                    OperateCenter.Instance.SetActiveCenter(res, msg.Head.timestamp);

                    UIActiveMgr.Instance.LoadUI(CloseStorageAndPiece);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }
    /// <summary>
    /// 获取服务器时间
    /// </summary>
    private void RequestServerTime()
    {
        // The listener is added just before the send and removed at the end of OnServerTimeRes, so
        // it handles one reply.
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnServerTimeRes);
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq());
    }
    /// <summary>
    /// 接受服务器返回时间
    /// </summary>
    /// <param name="msg"></param>
    private void OnServerTimeRes(Message msg)
    {
        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    // The server timestamp is turned into a DateTime and then into an eight-digit
                    // integer in year, month, day order, which the challenge managers receive.
                    DateTime date = UnGfx.ConvertIntDateTime(res.cur_timestamp_ins);
                    int _curDate = int.Parse(date.ToString("yyyyMMdd"));
                    // Endless stores the date and then asks for the challenge leaderboard; Boss
                    // stores the date and opens the boss UI directly.
                    if (levelType == (int)LevelType.Level_Endless_Type)
                    {
                        ModeChallengeDataMgr.Instance.SetData(_curDate);
                        OnNetJudge(2);
                    }

                    else if (levelType == (int)LevelType.Level_Boss_type)
                    {
                        // The close callback is built when it runs, so the header text at that
                        // moment decides which manager closes.
                        Action _Action = () =>
                        {
                            if (itemName.text.Equals("【材料】"))
                            {
                                CloseEquipAndPiece();
                            }
                            else
                            {
                                CloseStorageAndPiece();
                            }
                        };
                        UIChallengeModeSelectMgr.Instance.SetData(_curDate);
                        UIBossChallengeMgr.Instance.LoadUI(_Action);
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        // The listener is removed even when msg is null or the return code fails.
        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnServerTimeRes);
    }
    /// <summary>
    /// 请求排行榜数据
    /// </summary>
    /// <param name="type">类型1 竞技 2 无尽</param>
    private void OnNetJudge(int type)
    {
        // The rank listener is one-shot and is removed at the end of OnQueryRankRes.
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
        CSQueryRankReq req = new CSQueryRankReq();
        req.rank_type = type;//排行榜类型:1:pvp;2:挑战;
        req.start = 1;
        // Rank type 1 requests ranks 1 to 100; any other type, such as 2 from endless, requests
        // ranks 1 to 6.
        req.end = (type == 1 ? 100 : 6);
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, req);

    }
    private void OnQueryRankRes(Message msg)
    {
        if (msg != null)
        {
            // The close callback is chosen by the header label, matching the other response
            // handlers.
            Action _Action = () =>
                {
                    if (itemName.text.Equals("【材料】"))
                    {
                        CloseEquipAndPiece();
                    }
                    else
                    {
                        CloseStorageAndPiece();
                    }
                };
            CSQueryRankRes res = msg.Body<CSQueryRankRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                   

                    // Rank type 1 fills the PVP board data, using the reply's header timestamp as
                    // server time, and opens the PVP UI; any other type hands the reply to the
                    // endless UI.
                    if (res.rank_type == 1)
                    {
                        MatchDataMgr.Instance.ServerTime = msg.Head.timestamp;
                        MatchDataMgr.Instance.SetNetBoard(res);
                        MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.PVP);
                        UIPVPMgr.Instance.LoadUI(_Action, UIPVPMgr.UIPVPType.PVP);
                    }
                    else
                    {
                        EndlessMgr.Instance.LoadUI(_Action, res);
                    }
                }
            }

        }
        // Removed whatever the outcome. A failed RetCode shows no tip in this handler.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
    }
    /// <summary>
    /// 收到服务器PVP数据
    /// </summary>
    /// <param name="msg"></param>
    private void ReceivePVPActive(Message msg)
    {
        if (msg != null)
        {
            CSGetActiveInfoRes pvp_res = msg.Body<CSGetActiveInfoRes>();
            if (pvp_res != null)
            {
                if (pvp_res.RetCode == 0)
                {
                    // One reply type serves two buttons. The PVP result is stored and then the
                    // player's own rank is requested, while the lottery result passes the whole
                    // message to the gamble UI.
                    switch (pvp_res.active_type)
                    {
                        case (int)EnmActiveType.EnmActiveTypePvp:
                            HallSys.Instance.SetPVPActiveInfo(pvp_res.pvp_rank_info);
                            RequestMyPVPRank();
                            break;
                        //抽奖
                        case (int)EnmActiveType.EnmActiveTypeLottery:
                            // The lottery UI always closes with the storage variant, whatever the
                            // header shows.
                            UIGambleMgr.Instance.LoadUI(CloseStorageAndPiece, msg, 2);
                            break;
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(pvp_res.RetCode);
                }
            }
        }
    }
    /// <summary>
    /// 获取玩家自己PVP数据
    /// </summary>
    void RequestMyPVPRank()
    {
        // The request asks for the player's rank in types 1 and 3 in one call.
        CSQueryMyRankReq req = new CSQueryMyRankReq();
        req.rank_type.Add(1);
        req.rank_type.Add(3);
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_MYRANK_REQ, req);
    }
    /// <summary>
    /// 接受服务器自己PVP数据
    /// </summary>
    /// <param name="msg"></param>
    private void OnQueryMyRankRes(Message msg)
    {
        if (msg != null)
        {
            CSQueryMyRankRes res = msg.Body<CSQueryMyRankRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    MatchDataMgr.Instance.SetNetData(res.my_rank_info);
                    // The saved levelType decides the next step: PVP asks for the top-100 board,
                    // and melee asks for scuffle-box data through a one-shot listener.
                    if (levelType == (int)LevelType.Level_PVP_Type)//pvp
                    {
                        OnNetJudge(1);
                    }
                    else if (levelType == (int)LevelType.Level_Melee_type)//乱斗
                    {
                        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_SCUFFLE_BOX_RES, OnQueryScuffleBoxRes);
                        CSQueryScuffleBoxReq req = new CSQueryScuffleBoxReq();
                        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_SCUFFLE_BOX_REQ, req);
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }
    /// <summary>
    /// Final step of the melee chain. The match type and box data are set on MatchDataMgr before
    /// the melee UI loads, and the listener is removed whatever the result.
    /// </summary>
    private void OnQueryScuffleBoxRes(Message msg)
    {
        if (msg != null)
        {
            Action _Action = () =>
            {
                if (itemName.text.Equals("【材料】"))
                {
                    CloseEquipAndPiece();
                }
                else
                {
                    CloseStorageAndPiece();
                }
            };
                CSQueryScuffleBoxRes res = msg.Body<CSQueryScuffleBoxRes>();
                if (res != null)
                {
                    if (res.RetCode == 0)
                    {

                        MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Melee);
                        MatchDataMgr.Instance.SetNetScuffleBox(res);
                        UIPVPMgr.Instance.LoadUI(_Action, UIPVPMgr.UIPVPType.Melee);
                  
                    }
                    else
                    {
                        TipMgr.Instance.SetNetTipInfo(res.RetCode);
                    }
                }
           
        }
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_SCUFFLE_BOX_RES, OnQueryScuffleBoxRes);
    }

    private void OnRandNameCallBack(Message msg)
    {


        if (msg != null)
        {
            CSRandNameRes rand_res = msg.Body<CSRandNameRes>();
            if (rand_res != null)
            {
                if (rand_res.RetCode == 0)
                {
                    // A successful reply opens the rename popup with the server-suggested name. A
                    // failed RetCode shows nothing here.
                    POPMgr.POPWindow(POPMgr.POPTYPE.ChangeName, new string[] { rand_res.Name });
                }
            }
        }
    }

    private string GetLevelName(LevelAttr level)
    {
        string value = string.Empty;
        // Level types not listed here give an empty string, so such rows show a blank title.
        switch (level.levelType)
        {
            case (int)LevelType.Level_Normal_Type:
                value = level.name;
                break;
            case (int)LevelType.Level_Boss_type:
                value = "Boss挑战";
                break;
            case (int)LevelType.Level_Endless_Type:
                value = "无尽挑战";
                break;
            case (int)LevelType.Level_PVP_Type:
                value = "排位模式";
                break;
            case (int)LevelType.Level_Melee_type:
                value = "乱斗模式";
                break;
            case (int)LevelType.Level_Treasure_Type:
                value = "寻宝模式";
                break;
            case (int)LevelType.Level_Weapon_Master:
                value = "武器大师任务奖励";
                break;
            case (int)LevelType.Level_GunKing_type:
                value = "枪王争霸";
                break;
            
        }
        return value;
    }

    /// <summary>
    /// 枪王争霸
    /// </summary>
    private void GotoGunKingMode()
    {
        // The query uses SendMsg's per-call callback form, so the reply goes straight to
        // OnQueryEnRoleRes instead of a registered listener.
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_GunKing_type, true))
        {
            HttpHelper.HH.SendMsg(CSCmdType.CS_DOUBLETAP_QUERY_REQ, new CSDoubletapQueryReq(), OnQueryEnRoleRes, false, 5);
        }
    }
    /// <summary>
    /// 判断是否已报名回调
    /// </summary>
    /// <param name="msg"></param>
    private void OnQueryEnRoleRes(Message msg)
    {
        if (msg != null)
        {
            CSDoubletapQueryRes res = msg.Body<CSDoubletapQueryRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    // If the player is enrolled, the history is fetched. Otherwise a pending
                    // reward is granted and shown. With neither, the enrolment UI opens, free when
                    // enrol_num is 0 and paid otherwise.
                    if (res.is_enrol)
                    {
                        GetRecord();
                    }
                    else if (res.reward != null)
                    {
                        TaskMgr.Instance.AddMissionTypeDate(GameVarType.MainGunKing, 1);

                        DataStatistics.StatisticsGunking(res.win_num, res.enrol_way);

                        List<GoodsFactory.GoodsStandard> list = new List<GoodsFactory.GoodsStandard>();
                        // Gold and diamond are added only when their counts are positive. For
                        // example, gold 500 and diamond 0 add one gold entry with goods ID 1.
                        if (res.reward.gold_num > 0)
                        {
                            GoodsFactory.GoodsStandard gold;
                            gold = new GoodsFactory.GoodsStandard();
                            gold.GoodsType = GoodsFactory.Types.TFire_Gold;
                            gold.GoodsID = 1;
                            gold.Number = res.reward.gold_num;
                            list.Add(gold);
                        }
                        if (res.reward.diamond_num > 0)
                        {
                            GoodsFactory.GoodsStandard diamond;
                            diamond = new GoodsFactory.GoodsStandard();
                            diamond.GoodsType = GoodsFactory.Types.TFire_Diamond;
                            diamond.GoodsID = 2;
                            diamond.Number = res.reward.diamond_num;
                            list.Add(diamond);
                        }
                        // Drop IDs of 0 or less are skipped; each positive ID is looked up in
                        // DropConfigDB and turned into one goods entry.
                        for (int i = 0; i < res.reward.drop_id_list.Count; i++)
                        {
                            if (res.reward.drop_id_list[i] > 0)
                            {
                                DropConfig dropConfig = DataCenter.Instance.DropConfigDB[res.reward.drop_id_list[i]];//可以掉落的物品列表
                                //掉落物品
                                list.Add(DropMgr.GetDropGoods(dropConfig));
                            }
                        }
                        // The goods are granted before the reward popup opens, and the popup shows
                        // the same list.
                        GoodsFactory.AddGoods(list);
                        UIRewardMgr.Instance.LoadUIByReward(list.ToArray(), null, true, "上次参赛奖励", UIRewardMgr.ShowState.Get);
                    }
                    else
                    {
                        if (res.enrol_num == 0)
                        {
                            UIEnrollMgr.Instance.LoadUI(UIEnrollMgr.ShowType.Free, GetRecord);
                        }
                        else
                        {
                            UIEnrollMgr.Instance.LoadUI(UIEnrollMgr.ShowType.RmbAndDiamond, GetRecord);
                        }
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }
    /// <summary>
    /// 进入历史记录查询
    /// </summary>
    void GetRecord()
    {
        // The history reply goes to OnGetRecordRes, which stores it and opens the gun-king view of
        // the PVP UI.
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_DOUBLETAP_RECORD_REQ, new CSGetDoubletapRecordReq(), OnGetRecordRes, false, 5);
    }
    /// <summary>
    /// 枪王争霸历史记录
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetRecordRes(Message msg)
    {
        if (msg != null)
        {
            CSGetDoubletapRecordRes res = msg.Body<CSGetDoubletapRecordRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    // The record is stored and the match type set before the PVP UI loads, so the
                    // gun-king view reads the new data.
                    MatchDataMgr.Instance.SetNetData(res);
                    MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.GunKing);
                    UIPVPMgr.Instance.LoadUI(CloseStorageAndPiece, UIPVPMgr.UIPVPType.GunKing);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        CloseStorageAndPiece();
    }
}
