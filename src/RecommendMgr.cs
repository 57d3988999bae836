/*
 * Shows, refreshes or hides a single recommendation panel for one gun, creating it through
 * UIManager the first time it is needed and reusing it after that. LoadUI picks the case. A
 * nonzero id for a gun that is not equipped shows the panel with that gun's data. Zero, or an
 * equipped gun, hides the panel if it exists. When the prefab arrives, OnLoadRecommend stores it,
 * wires the buy and equip buttons and the consume-update message, and fills it from curData. The
 * buy, equip and message handlers all act on the same curData, and CloseSelf undoes the wiring so
 * the next LoadUI loads a fresh panel.
 */
using UnityEngine;
using DG.Tweening;

public class RecommendMgr
{
    static RecommendMgr instance;
    public static RecommendMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RecommendMgr();
            }
            return instance;
        }
    }

    private UIRecommend recommend;
    /// <summary>
    /// Set as soon as the load is requested, before the callback assigns recommend, so repeated
    /// LoadUI calls do not start a second load.
    /// </summary>
    private bool isExist;

    /// <summary>
    /// showGun 0 means no gun to recommend; both that and an already-equipped gun lead to hiding
    /// the panel rather than showing it.
    /// </summary>
    public void LoadUI(int showGun)
    {
        if (showGun != 0)
        {
            if (!GunMgr.Instance.IsEquipGun(showGun))
            {
                if (isExist)
                {
                    curData = GunMgr.Instance.GetGunById(showGun);

                    if (!recommend.gameObject.activeSelf) recommend.gameObject.SetActive(true);
                    recommend.SetData(curData);
                }
                else
                {
                    isExist = true;

                    // curData must be set before the load starts because OnLoadRecommend reads it
                    // when the prefab arrives.
                    curData = GunMgr.Instance.GetGunById(showGun);
                    UIManager.Instance.LoadUI("UI/Prefab/Recommend", OnLoadRecommend);
                }
            }
            else
            {
                if (isExist)
                {
                    if (recommend.gameObject.activeSelf) recommend.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (isExist)
            {
                if (recommend.gameObject.activeSelf) recommend.gameObject.SetActive(false);
            }
        }
    }

    void OnLoadRecommend(UIBase obj)
    {
        recommend = obj as UIRecommend;

        recommend.transform.localPosition = new Vector3(40f, 175f, 0f);

        AddListener();

        recommend.SetData(curData);
    }

    public void CloseSelf()
    {
        if (recommend != null)
        {
            // Unhooks the handlers added in AddListener before the panel is dropped, so the
            // message and buttons stop calling into a closed panel.
            RemoveListener();
            recommend.Close(20f);
            recommend = null;
        }
        // Reset even when no panel was loaded, so the next LoadUI always requests a new prefab.
        isExist = false;
    }

    void AddListener()
    {
        UIEventListener.Get(recommend.btnBuy).onClick += BuyItem;
        UIEventListener.Get(recommend.btnEquip).onClick += EquipItem;
        Messenger.AddListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
    }
    void RemoveListener()
    {
        UIEventListener.Get(recommend.btnBuy).onClick -= BuyItem;
        UIEventListener.Get(recommend.btnEquip).onClick -= EquipItem;
        Messenger.RemoveListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
    }

    /// <summary>
    /// Handles the consume-update message; a false result is ignored. If the gun is now owned but
    /// not equipped, the panel switches to its owned-state buttons; if it is still not owned, or is
    /// already equipped, the bag is refreshed and the panel hidden.
    /// </summary>
    void OnEquipGun(bool result)
    {
        if (result)
        {
            if (GunMgr.Instance.HaveGun(curData.WeaponID) && !GunMgr.Instance.IsEquipGun(curData.WeaponID))
            {
                recommend.SetHaveGunBtnState(true);
            }
            else
            {
                UILevelCommonMgr.Instance.RefreshFromBagCommon();
                recommend.gameObject.SetActive(false);
            }
        }
    }

    private GunData curData;
    void BuyItem(GameObject go)
    {
        // Looks up the shop entry through the gun's goodsId; a null entry makes the click do
        // nothing.
        Goods ng = DataCenter.Instance.GoodsDB[curData.WeaponConfig.goodsId];
        if (ng != null)
        {
            // Weapons that StorageMgr says cannot be bought yet get a fixed tip instead of a
            // purchase.
            if (!StorageMgr.Instance.CanBuyThis(curData.WeaponID))
            {
                TipMgr.Instance.setTipInfo("活动暂未开放,敬请期待!");
            }
            else
            {
                if (ng.unit == (int)GoodsFactory.UnitList.AD) //间接购买物品
                {
                    BuyMgr.Instance.Push(ng.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow));
                }
                else//直接购买物品
                {
                    // Non-AD units are bought directly and pass the weapon's pushGift along.
                    BuyMgr.Instance.Buy(ng.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow), curData.WeaponConfig.pushGift);
                }
            }
        }
    }

    /// <summary>
    /// Equips the recommended gun by its UniqueID, then refreshes the bag list and hides the panel,
    /// since an equipped gun is no longer recommended.
    /// </summary>
    void EquipItem(GameObject go)
    {
        GunMgr.Instance.ReplaceGun(curData.UniqueID);

        UILevelCommonMgr.Instance.RefreshFromBagCommon();

        recommend.gameObject.SetActive(false);
    }
}
