/*
 * Tracks which weapons are owned and which one is equipped. The constructor builds one GunData per
 * Weapon row in id order, then either grants and equips the starter guns or restores saved state
 * onto those objects. Ownership is a nonzero UniqueID, and the equipped gun is the one matching
 * equipUniqueId. Each change is written back whole by Save.
 */
using System.Collections.Generic;

/// <summary>
/// 枪械：武器表每行一个GunData；拥有的枪和装备的枪保存在本地存储TFire_Gun下
/// （“装备的UniqueID;UniqueID,武器id,等级,品质;...”）。新玩家拥有并装备配置里的初始枪。
/// </summary>
public class GunMgr
{
    static GunMgr instance;
    public static GunMgr Instance { get { return instance; } }

    public enum GunType
    {
        Regula,
    }

    StorageModel model;
    List<GunData> guns = new List<GunData>();
    int equipUniqueId;

    public GunMgr()
    {
        instance = this;
        foreach (WeaponConfig config in DataCenter.Instance.WeaponDB.Query("SELECT * FROM Weapon ORDER BY id"))
            guns.Add(new GunData(config));

        model = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Gun);
        // An empty save means a new player. Each starter gun is granted and equipped in turn, so
        // with several starters the last one in id order ends up equipped.
        if (string.IsNullOrEmpty(model.SaveValue))
        {
            foreach (GunData gun in guns)
            {
                if (gun.WeaponConfig.starter == 1)
                {
                    AddGun(gun.WeaponID);
                    ReplaceGun(gun.UniqueID);
                }
            }
            return;
        }
        // Example: "2;1,1001,3,2;2,1005,1,1" equips UniqueID 2 and restores two owned guns. The
        // second field of each entry picks the GunData.
        string[] entries = model.SaveValue.Split(';');
        equipUniqueId = int.Parse(entries[0]);
        for (int i = 1; i < entries.Length; i++)
        {
            string[] parts = entries[i].Split(',');
            GunData gun = GetGunByWeaponID(int.Parse(parts[1]));
            gun.UniqueID = int.Parse(parts[0]);
            gun.WeaponLv = int.Parse(parts[2]);
            gun.WeaponQualityGrade = int.Parse(parts[3]);
        }
    }

    /// <summary>
    /// 所有的枪，按武器id排序（新列表）。
    /// </summary>
    public List<GunData> GetAllGun()
    {
        return new List<GunData>(guns);
    }

    public GunData GetGunByWeaponID(int weaponId)
    {
        return guns.Find(g => g.WeaponID == weaponId);
    }

    public GunData GetGunById(int weaponId)
    {
        return GetGunByWeaponID(weaponId);
    }

    public bool HaveGun(int weaponId)
    {
        GunData gun = GetGunByWeaponID(weaponId);
        return gun != null && gun.UniqueID != 0;
    }

    public GunData GetEquipGunByType(GunType type)
    {
        return guns.Find(g => g.UniqueID != 0 && g.UniqueID == equipUniqueId);
    }

    public bool IsEquipGun(int weaponId)
    {
        GunData gun = GetGunByWeaponID(weaponId);
        return gun != null && IsEquipGun(gun);
    }

    public bool IsEquipGun(GunData gun)
    {
        // UniqueID 0 is excluded, so an unowned gun never counts as equipped, even while
        // equipUniqueId is 0.
        return gun.UniqueID != 0 && gun.UniqueID == equipUniqueId;
    }

    /// <summary>
    /// 得到一把枪；已有的不重复得到。
    /// </summary>
    public void AddGun(int weaponId)
    {
        GunData gun = GetGunByWeaponID(weaponId);
        // Owned guns keep their id. Otherwise the new id is one more than the largest in use (ids
        // 1 and 3 give 4), so ids stay unique and nonzero.
        if (gun.UniqueID != 0)
            return;
        int max = 0;
        foreach (GunData g in guns)
            max = System.Math.Max(max, g.UniqueID);
        gun.UniqueID = max + 1;
        Save();
    }

    /// <summary>
    /// 装备这把拥有的枪（UniqueID）。
    /// </summary>
    public void ReplaceGun(int uniqueId)
    {
        // Only an owned UniqueID is accepted; any other value leaves the equipped gun and the save
        // unchanged.
        if (guns.Exists(g => g.UniqueID != 0 && g.UniqueID == uniqueId))
        {
            equipUniqueId = uniqueId;
            Save();
        }
    }

    /// <summary>
    /// 这把枪（UniqueID）是否已到武器的满级。
    /// </summary>
    public bool isMaxAll(int uniqueId)
    {
        GunData gun = guns.Find(g => g.UniqueID != 0 && g.UniqueID == uniqueId);
        // An unknown or unowned id counts as not at max level.
        return gun != null && gun.WeaponLv >= gun.WeaponConfig.maxLevel;
    }

    void Save()
    {
        List<string> entries = new List<string>();
        entries.Add(equipUniqueId.ToString());
        foreach (GunData gun in guns)
        {
            // Only owned guns are written, so unowned ones keep their config defaults on load.
            if (gun.UniqueID != 0)
                entries.Add(gun.UniqueID + "," + gun.WeaponID + "," + gun.WeaponLv + "," + gun.WeaponQualityGrade);
        }
        model.SaveValue = string.Join(";", entries);
        model.Save();
    }
}
