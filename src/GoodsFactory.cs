/*
 * Turns goods strings from config into GoodsStandard values and hands each one to the manager that
 * owns its type. Gold and diamond get fixed names and icons; other types take theirs from the
 * weapon, hero or item table. Types doubles as the storage key and as the number written in config
 * strings, so its member order fixes those numbers.
 */
using System.Collections.Generic;

/// <summary>
/// 物品工厂：物品串的解析，发放物品，物品的名字和图标。
/// </summary>
public static class GoodsFactory
{
    /// <summary>
    /// 物品类型，也是本地存储的键。
    /// </summary>
    public enum Types
    {
        /// <summary>
        /// Implicit values start at 0: TFire_Gold is 0, TFire_Diamond 1, TFire_Item 2, TFire_Gun 3
        /// and TFire_Role 4, and inserting a member shifts every later number.
        /// </summary>
        TFire_Gold,
        TFire_Diamond,
        TFire_Item,
        TFire_Gun,
        TFire_Role,
        TFire_TrueItem,
        TFire_ActiveCoolSummer,
        TFire_GuideData,
        TFire_SignDay,
        TFire_GambleTimes,
        TFire_SevenDayStartTime,
        TFire_Talent,
        TFire_UserName,
        TFire_NormalLevel,
    }

    /// <summary>
    /// 商品的货币单位（Goods.unit）：AD是通过SDK付费。
    /// </summary>
    public enum UnitList
    {
        /// <summary>
        /// These implicit numbers, AD 0, GOLD 1 and JEWEL 2, are what Goods.unit must hold.
        /// </summary>
        AD,
        GOLD,
        JEWEL,
    }

    /// <summary>
    /// 一个物品：类型、id、数量。
    /// </summary>
    public struct GoodsStandard
    {
        public int GoodsID;
        public Types GoodsType;
        public int Number;
    }

    /// <summary>
    /// 发放物品：金币钻石给CurrencyMgr，道具给ItemMgr，枪给GunMgr，英雄给RoleMgr；实物奖励不存。
    /// </summary>
    public static void AddGoods(GoodsStandard goods)
    {
        // Types with no case, such as TFire_TrueItem, are passed over; guns and roles ignore
        // Number.
        switch (goods.GoodsType)
        {
            case Types.TFire_Gold:
                CurrencyMgr.Instance.AddGold(goods.Number);
                break;
            case Types.TFire_Diamond:
                CurrencyMgr.Instance.AddDiamond(goods.Number);
                break;
            case Types.TFire_Item:
                ItemMgr.Instance.AddItem(goods.GoodsID, goods.Number);
                break;
            case Types.TFire_Gun:
                GunMgr.Instance.AddGun(goods.GoodsID);
                break;
            case Types.TFire_Role:
                RoleMgr.Instance.AddRole(goods.GoodsID);
                break;
        }
    }

    public static void AddGoods(GoodsStandard[] goods)
    {
        for (int i = 0; i < goods.Length; i++)
            AddGoods(goods[i]);
    }

    public static void AddGoods(List<GoodsStandard> goods)
    {
        for (int i = 0; i < goods.Count; i++)
            AddGoods(goods[i]);
    }

    /// <summary>
    /// 解析配置里的物品串“类型,id,数量;类型,id,数量”，空串为空数组。
    /// </summary>
    public static GoodsStandard[] GetCostGoods(string cost)
    {
        if (string.IsNullOrEmpty(cost))
            return new GoodsStandard[0];
        // "0,0,100;2,5,1" yields 100 gold and one item with id 5; a trailing semicolon or an entry
        // with fewer than three numbers makes parsing throw.
        string[] entries = cost.Split(';');
        GoodsStandard[] goods = new GoodsStandard[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            string[] parts = entries[i].Split(',');
            goods[i].GoodsType = (Types)int.Parse(parts[0]);
            goods[i].GoodsID = int.Parse(parts[1]);
            goods[i].Number = int.Parse(parts[2]);
        }
        return goods;
    }

    public static GoodsStandard[] RewardConvertGoods(Reward reward)
    {
        // Rewards use the same goods string format as Goods rows.
        return GetCostGoods(reward.goods);
    }

    /// <summary>
    /// 物品名：道具和实物奖励取道具表，枪取武器表，英雄取英雄表。
    /// </summary>
    public static string GetGoodsName(GoodsStandard goods)
    {
        switch (goods.GoodsType)
        {
            case Types.TFire_Gold:
                return "金币";
            case Types.TFire_Diamond:
                return "钻石";
            case Types.TFire_Gun:
                return DataCenter.Instance.WeaponDB[goods.GoodsID].weaponName;
            case Types.TFire_Role:
                return DataCenter.Instance.HeroDB[goods.GoodsID].heroName;
            // Item types and every type without its own case, TFire_TrueItem among them, read the
            // item table by GoodsID.
            default:
                return DataCenter.Instance.ItemsDB[goods.GoodsID].name;
        }
    }

    /// <summary>
    /// 物品图标的图片路径。
    /// </summary>
    public static string GetIconName(GoodsStandard goods)
    {
        switch (goods.GoodsType)
        {
            case Types.TFire_Gold:
                return "UI/Icon/jinbi";
            case Types.TFire_Diamond:
                return "UI/Icon/zuanshi";
            case Types.TFire_Gun:
                return DataCenter.Instance.WeaponDB[goods.GoodsID].weaponPic;
            case Types.TFire_Role:
                return DataCenter.Instance.HeroDB[goods.GoodsID].pic;
            default:
                return DataCenter.Instance.ItemsDB[goods.GoodsID].pic;
        }
    }
}
