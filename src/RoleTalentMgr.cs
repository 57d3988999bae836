/*
 * Tracks each hero's three talent levels in memory and local storage. The constructor parses the
 * saved data. GetRoleTalents builds a missing hero's list from its Hero talents column and returns
 * the live list. UpTalentLevel clamps, unlocks and saves that list, and CanUp and CanUpTalents
 * read it. Caps apply by position in the list, not by mid. Hero rows and ownership come from
 * RoleMgr; costs are checked through ItemMgr and CurrencyMgr.
 */
using System.Collections.Generic;

/// <summary>
/// 英雄天赋：每个英雄三个天赋（英雄表talents里的mid），上限依次为20、10、5级。第一个天赋从1级开始，
/// 另两个在第一个天赋达到其1级配置的unlockLv时解锁。保存在本地存储TFire_Talent下
/// （“英雄id:mid,等级|mid,等级|mid,等级;...”）。
/// </summary>
public class RoleTalentMgr
{
    static RoleTalentMgr instance;
    public static RoleTalentMgr Instance { get { return instance; } }

    static readonly int[] Caps = { 20, 10, 5 };

    StorageModel model;
    /// <summary>
    /// Keyed by hero id. Each list keeps the order of the Hero talents column, which decides which
    /// cap applies.
    /// </summary>
    Dictionary<int, List<StorageTalentModelData>> talents = new Dictionary<int, List<StorageTalentModelData>>();

    public RoleTalentMgr()
    {
        instance = this;
        model = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Talent);
        foreach (string role in model.SaveValue.Split(';', System.StringSplitOptions.RemoveEmptyEntries))
        {
            // Example: 3:101,5|102,1|103,0 gives hero 3 talent 101 at level 5, 102 at level 1, and
            // 103 locked.
            string[] kv = role.Split(':');
            List<StorageTalentModelData> list = new List<StorageTalentModelData>();
            foreach (string talent in kv[1].Split('|'))
            {
                string[] parts = talent.Split(',');
                list.Add(new StorageTalentModelData { mid = int.Parse(parts[0]), level = int.Parse(parts[1]) });
            }
            // A repeated hero id in the save overwrites the earlier entry.
            talents[int.Parse(kv[0])] = list;
        }
    }

    /// <summary>
    /// 天赋mid在level级的配置。
    /// </summary>
    public static TalentItem QueryEquipConfig(int mid, int level)
    {
        bool exists;
        return SqliteMgr.Instance.sqlite.QueryFirstRecord<TalentItem>(out exists,
            "SELECT * FROM " + TalentItem.tableName + " WHERE mid = ? AND level = ?", mid, level);
    }

    /// <summary>
    /// 英雄的三个天赋（同一组对象，升级在其上修改）。
    /// </summary>
    public List<StorageTalentModelData> GetRoleTalents(int roleId)
    {
        List<StorageTalentModelData> list;
        if (!talents.TryGetValue(roleId, out list))
        {
            list = new List<StorageTalentModelData>();
            string[] mids = RoleMgr.Instance.GetRole(roleId).GetPlayerConfigAttr().talents.Split(',');
            for (int i = 0; i < mids.Length; i++)
                list.Add(new StorageTalentModelData { mid = int.Parse(mids[i]), level = i == 0 ? 1 : 0 });
            Unlock(list);
            // Created but not saved here; RefreshRole or UpTalentLevel persists it.
            talents[roleId] = list;
        }
        return list;
    }

    /// <summary>
    /// 给拥有的英雄建好天赋并保存（买到英雄之后）。
    /// </summary>
    public void RefreshRole()
    {
        foreach (PlayerDataComp role in RoleMgr.Instance.GetAllRole())
        {
            if (RoleMgr.Instance.HaveRole(role.GetConfigID()))
                GetRoleTalents(role.GetConfigID());
        }
        // Saves once, after the lists for all owned heroes exist.
        Save();
    }

    /// <summary>
    /// 把英雄的天赋mid设为level级，不超过它的上限。
    /// </summary>
    public void UpTalentLevel(int roleId, int level, int mid)
    {
        List<StorageTalentModelData> list = GetRoleTalents(roleId);
        // A mid that is not among the hero's talents is ignored.
        int i = list.FindIndex(t => t.mid == mid);
        if (i < 0)
            return;
        // Clamped by position: level 15 for the talent at position 1 becomes 10. Lower values,
        // including a downgrade, are taken as given.
        list[i].level = System.Math.Min(level, Caps[i]);
        // Checked again because raising the first talent may reach another talent's unlock level.
        Unlock(list);
        Save();
    }

    /// <summary>
    /// 是否还有天赋没到上限。
    /// </summary>
    public bool CanUp(int roleId)
    {
        List<StorageTalentModelData> list = GetRoleTalents(roleId);
        for (int i = 0; i < list.Count; i++)
        {
            // A locked talent at level 0 counts as upgradable here.
            if (list[i].level < Caps[i])
                return true;
        }
        return false;
    }

    /// <summary>
    /// 拥有的英雄是否有已解锁、未满级、现在就付得起下一级（技能点道具4001和金币）的天赋。
    /// </summary>
    public bool CanUpTalents(int roleId)
    {
        if (!RoleMgr.Instance.HaveRole(roleId))
            return false;
        List<StorageTalentModelData> list = GetRoleTalents(roleId);
        for (int i = 0; i < list.Count; i++)
        {
            // Skips locked and maxed talents.
            if (list[i].level == 0 || list[i].level >= Caps[i])
                continue;
            // Costs come from the row for the current level, which is the price of moving to the
            // next level.
            TalentItem item = QueryEquipConfig(list[i].mid, list[i].level);
            // Both the skill-point item and the gold must be affordable for the same talent.
            if (ItemMgr.Instance.CanCostItem(4001, item.spcost) && CurrencyMgr.Instance.CanCostGold(item.upcost))
                return true;
        }
        return false;
    }

    void Unlock(List<StorageTalentModelData> list)
    {
        for (int i = 1; i < list.Count; i++)
        {
            // Example: if talent 102's level-1 row has unlockLv 5, it unlocks once the talent at
            // position 0 reaches 5. Nothing here ever re-locks a talent.
            if (list[i].level == 0 && list[0].level >= QueryEquipConfig(list[i].mid, 1).unlockLv)
                list[i].level = 1;
        }
    }

    void Save()
    {
        List<string> roles = new List<string>();
        foreach (var kv in talents)
        {
            List<string> list = new List<string>();
            foreach (StorageTalentModelData talent in kv.Value)
                list.Add(talent.mid + "," + talent.level);
            // Builds the same format the constructor parses.
            roles.Add(kv.Key + ":" + string.Join("|", list));
        }
        model.SaveValue = string.Join(";", roles);
        model.Save();
    }
}
