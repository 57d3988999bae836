/*
 * Shows a list of heroes or guns in the bag window. LoadUI stores the list and loads the window,
 * or redraws it at once if it is open. The title comes from the type of the first entry.
 * RefreshDatas updates the open window's rows in place, and CompareRoles gives the order for
 * showing heroes.
 */
using System.Collections.Generic;

/// <summary>
/// 背包界面管理。
/// </summary>
public class UIBagCommonMgr
{
    static UIBagCommonMgr instance;
    public static UIBagCommonMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIBagCommonMgr();
            }
            return instance;
        }
    }

    private UIBagCommon bag;
    /// <summary>
    /// Kept so RefreshDatas can redraw the same list later.
    /// </summary>
    private List<ActorDataComp> datas;

    /// <summary>
    /// 打开背包（已打开则换成这个列表），显示这些英雄或枪
    /// </summary>
    public void LoadUI(List<ActorDataComp> datas)
    {
        this.datas = datas;
        if (bag == null)
        {
            UIManager.Instance.LoadUI("UI/Prefab/BagCommon", OnLoadBagCommon);
            return;
        }
        ShowDatas();
    }

    void OnLoadBagCommon(UIBase obj)
    {
        bag = obj as UIBagCommon;
        // Runs only after a load, so bag is set before ShowDatas reads it.
        ShowDatas();
    }

    void ShowDatas()
    {
        // Only the first entry is checked: a GunData means guns, anything else means heroes. The
        // list must not be empty.
        bag.lblTitle.text = datas[0] is GunData ? "枪械" : "英雄";
        bag.RefreshScrollView(datas);
    }

    /// <summary>
    /// 刷新打开的背包里各行的数据（拥有、穿戴、价格等）
    /// </summary>
    public void RefreshDatas()
    {
        if (bag != null)
        {
            // Updates the existing rows rather than rebuilding the scroll view.
            bag.RefreshGridDatas(datas);
        }
    }

    public void CloseSelf()
    {
        if (bag != null)
        {
            bag.Close(20);
            // Cleared so the next LoadUI loads a new window.
            bag = null;
        }
    }

    /// <summary>
    /// 英雄列表的顺序：已拥有的在前，未拥有的在后，同类按英雄id从小到大（返回新列表）。
    /// </summary>
    public static List<PlayerDataComp> CompareRoles(List<PlayerDataComp> roles)
    {
        List<PlayerDataComp> sorted = new List<PlayerDataComp>(roles);
        // Example: owned ids 5 and 2 with unowned id 1 sort as 2, 5, 1.
        sorted.Sort((a, b) =>
        {
            bool haveA = RoleMgr.Instance.HaveRole(a.GetPlayerConfigAttr().id);
            bool haveB = RoleMgr.Instance.HaveRole(b.GetPlayerConfigAttr().id);
            if (haveA != haveB)
            {
                // Owned heroes come before unowned ones whatever their ids.
                return haveA ? -1 : 1;
            }
            return a.GetPlayerConfigAttr().id.CompareTo(b.GetPlayerConfigAttr().id);
        });
        return sorted;
    }
}
