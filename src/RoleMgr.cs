/*
 * Builds one PlayerDataComp per Hero row, ordered by id. Tracks owned hero ids and the equipped
 * id, stored locally as equipped;id,id. With no save, every starter hero is granted and equipped
 * in id order, so with several starters the last one ends up equipped. AddRole and UseRole each
 * save at once.
 */
using System.Collections.Generic;

/// <summary>
/// 英雄：英雄表每行一个PlayerDataComp；拥有的英雄和穿戴的英雄保存在本地存储TFire_Role下
/// （“穿戴的id;id,id,...”）。新玩家拥有并穿戴配置里的初始英雄。
/// </summary>
public class RoleMgr
{
    static RoleMgr instance;
    public static RoleMgr Instance { get { return instance; } }

    StorageModel model;
    List<PlayerDataComp> roles = new List<PlayerDataComp>();
    List<int> haveRoles = new List<int>();
    int equipRole;

    public RoleMgr()
    {
        instance = this;
        foreach (PlayerConfigAttr config in DataCenter.Instance.HeroDB.Query("SELECT * FROM Hero ORDER BY id"))
            roles.Add(new PlayerDataComp(config));

        model = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Role);
        // An empty saved value means a new player.
        if (string.IsNullOrEmpty(model.SaveValue))
        {
            foreach (PlayerDataComp role in roles)
            {
                if (role.GetPlayerConfigAttr().starter == 1)
                {
                    AddRole(role.GetConfigID());
                    UseRole(role.GetConfigID());
                }
            }
            return;
        }
        // Example: 2;1,2 gives equipped 2 and owned [1, 2].
        string[] parts = model.SaveValue.Split(';');
        equipRole = int.Parse(parts[0]);
        // RemoveEmptyEntries lets a value with nothing after the semicolon read as an empty owned
        // list.
        foreach (string id in parts[1].Split(',', System.StringSplitOptions.RemoveEmptyEntries))
            haveRoles.Add(int.Parse(id));
    }

    /// <summary>
    /// 所有英雄，按id排序（新列表）。
    /// </summary>
    public List<PlayerDataComp> GetAllRole()
    {
        // Returns a copy, so callers may sort it without reordering roles.
        return new List<PlayerDataComp>(roles);
    }

    public PlayerDataComp GetRole(int roleId)
    {
        // Returns null when no row has that id.
        return roles.Find(r => r.GetConfigID() == roleId);
    }

    /// <summary>
    /// 穿戴的英雄。
    /// </summary>
    public PlayerDataComp GetEquipRole()
    {
        return GetRole(equipRole);
    }

    public bool HaveRole(int roleId)
    {
        return haveRoles.Contains(roleId);
    }

    public bool isEquipRole(int roleId)
    {
        return equipRole == roleId;
    }

    /// <summary>
    /// 得到一个英雄；已有的不重复得到。
    /// </summary>
    public void AddRole(int roleId)
    {
        if (HaveRole(roleId))
            return;
        haveRoles.Add(roleId);
        Save();
    }

    /// <summary>
    /// 穿戴一个拥有的英雄。
    /// </summary>
    public void UseRole(int roleId)
    {
        // Equipping an id that is not owned is ignored.
        if (HaveRole(roleId))
        {
            equipRole = roleId;
            Save();
        }
    }

    void Save()
    {
        // Rewrites the whole value: equipped 3 with owned [1, 3] gives 3;1,3.
        model.SaveValue = equipRole + ";" + string.Join(",", haveRoles);
        model.Save();
    }
}
