/// <summary>
/// 一个英雄：英雄表的一行。
/// </summary>
public class PlayerDataComp : ActorDataComp
{
    /// <summary>
    /// Every getter reads this row directly, returning the row's values as they are at the call.
    /// </summary>
    PlayerConfigAttr config;

    public PlayerDataComp(PlayerConfigAttr config)
    {
        this.config = config;
    }

    public PlayerConfigAttr GetPlayerConfigAttr()
    {
        return config;
    }

    public int GetConfigID()
    {
        return config.id;
    }

    public int GetCombat()
    {
        return config.combat;
    }

    /// <summary>
    /// Current HP and current defense are the row's hp and defense columns.
    /// </summary>
    public int GetCurHP()
    {
        return config.hp;
    }

    public int GetMaxCombat()
    {
        return config.maxCombat;
    }

    public int GetCurDefense()
    {
        return config.defense;
    }

    public int GetMaxDefense()
    {
        return config.maxDefense;
    }

    public int GetMaxHP()
    {
        return config.maxHP;
    }
}
