/*
 * Drives the level preparation window, whose hero and gun tabs each open the shared bag window
 * with that list. The singleton's constructor subscribes to the consume message and two bag item
 * events, so these hooks exist from the first use of Instance. LoadUI invokes its callback at once
 * if the window is cached; otherwise it does so after OnLoadLevelCommon finds the toggles and
 * binds them. CloseSelf also closes the bag and recommend popups before closing this window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡准备界面管理：英雄和枪械两个页签，各自打开显示该列表的背包。
/// </summary>
public class UILevelCommonMgr
{
    static UILevelCommonMgr instance;
    public static UILevelCommonMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UILevelCommonMgr();
            }
            return instance;
        }
    }

    private UIBase levelCommon;
    private UIToggle heroToggle;
    private UIToggle gunToggle;
    private Action OnLoadFinish;

    public UILevelCommonMgr()
    {
        // 背包里买到或穿戴后刷新背包；从背包去强化时关掉本界面。
        Messenger.AddListener<bool>("MSG_CONSUME_UPDATE", OnConsumeUpdate);
        UIBagCommonItem.DressPresentWeapon += RefreshFromBagCommon;
        UIBagCommonItem.ClosePresentMainUI += CloseSelf;
    }

    public void LoadUI(Action finish)
    {
        OnLoadFinish = finish;
        if (levelCommon == null)
        {
            UIManager.Instance.LoadUI("UI/Prefab/LevelCommon", OnLoadLevelCommon);
            return;
        }
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }

    void OnLoadLevelCommon(UIBase obj)
    {
        levelCommon = obj;
        heroToggle = obj.transform.Find("btnHeroes").GetComponent<UIToggle>();
        gunToggle = obj.transform.Find("btnGuns").GetComponent<UIToggle>();
        UIEventListener.Get(heroToggle.gameObject).onClick = OnClickHeroes;
        UIEventListener.Get(gunToggle.gameObject).onClick = OnClickGuns;
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }

    void OnClickHeroes(GameObject go)
    {
        gunToggle.Set(false);
        // Each tab clears the other by hand before loading. The bag receives the list returned by
        // CompareRoles, converted element by element to ActorDataComp.
        List<PlayerDataComp> roles = UIBagCommonMgr.CompareRoles(RoleMgr.Instance.GetAllRole());
        UIBagCommonMgr.Instance.LoadUI(roles.ConvertAll<ActorDataComp>(r => r));
    }

    void OnClickGuns(GameObject go)
    {
        heroToggle.Set(false);
        List<GunData> guns = GunMgr.Instance.GetAllGun();
        UIBagCommonMgr.Instance.LoadUI(guns.ConvertAll<ActorDataComp>(g => g));
    }

    void OnConsumeUpdate(bool result)
    {
        // Only a true result refreshes; false leaves the bag unchanged.
        if (result)
        {
            RefreshFromBagCommon();
        }
    }

    /// <summary>
    /// 刷新打开的背包
    /// </summary>
    public void RefreshFromBagCommon()
    {
        UIBagCommonMgr.Instance.RefreshDatas();
    }

    /// <summary>
    /// 两个页签都取消选中
    /// </summary>
    public void CloseToggles()
    {
        // The toggles belong to the loaded window, so this check skips them before the first load
        // and after CloseSelf.
        if (levelCommon != null)
        {
            heroToggle.Set(false);
            gunToggle.Set(false);
        }
    }

    /// <summary>
    /// 关掉本界面和它上面的背包、推荐弹窗
    /// </summary>
    public void CloseSelf()
    {
        UIBagCommonMgr.Instance.CloseSelf();
        RecommendMgr.Instance.CloseSelf();
        if (levelCommon != null)
        {
            // Hidden now and destroyed 20 seconds later; clearing the field makes the next LoadUI
            // load the prefab again.
            levelCommon.Close(20);
            levelCommon = null;
        }
    }
}
