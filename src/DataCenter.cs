/// <summary>
/// 配置数据中心：各配置表。
/// </summary>
public class DataCenter
{
    /// <summary>
    /// Binds each config table from SqliteMgr once, in its constructor, and exposes the tables as
    /// public fields. SqliteMgr.Instance must exist first, and each table's name comes from its row
    /// class's static tableName.
    /// </summary>
    static DataCenter instance;
    public static DataCenter Instance { get { return instance; } }

    public SqliteTable<Goods> GoodsDB;
    public SqliteTable<Items> ItemsDB;
    public SqliteTable<Reward> RewardDB;
    public SqliteTable<DropConfig> DropConfigDB;
    public SqliteTable<LevelAttr> LevelAttrDB;
    public SqliteTable<Lottery> LotteryDB;
    public SqliteTable<GuideAttr> GuideAttrDB;
    public SqliteTable<TalentItem> TalentDB;
    public SqliteTable<WeaponConfig> WeaponDB;
    public SqliteTable<PlayerConfigAttr> HeroDB;

    public DataCenter()
    {
        instance = this;
        SqliteMgr db = SqliteMgr.Instance;
        // Other classes index these tables by id, as BuyMgr does with GoodsDB[goodsId].
        GoodsDB = db.GetTable<Goods>(Goods.tableName);
        ItemsDB = db.GetTable<Items>(Items.tableName);
        RewardDB = db.GetTable<Reward>(Reward.tableName);
        DropConfigDB = db.GetTable<DropConfig>(DropConfig.tableName);
        LevelAttrDB = db.GetTable<LevelAttr>(LevelAttr.tableName);
        LotteryDB = db.GetTable<Lottery>(Lottery.tableName);
        GuideAttrDB = db.GetTable<GuideAttr>(GuideAttr.tableName);
        TalentDB = db.GetTable<TalentItem>(TalentItem.tableName);
        WeaponDB = db.GetTable<WeaponConfig>(WeaponConfig.tableName);
        HeroDB = db.GetTable<PlayerConfigAttr>(PlayerConfigAttr.tableName);
    }

    /// <summary>
    /// 穿戴的英雄。
    /// </summary>
    public PlayerDataComp GetPlayerDataComp()
    {
        // Forwards to RoleMgr, which Client creates after DataCenter, so this works only once
        // startup has finished.
        return RoleMgr.Instance.GetEquipRole();
    }
}
