/// <summary>
/// 英雄表：starter为新玩家自带的英雄，talents是三个天赋的mid（逗号分隔），heroModel是模型名。
/// </summary>
public class PlayerConfigAttr
{
    /// <summary>
    /// Name of the Hero table, whose columns fill these properties when RoleMgr runs SELECT * FROM
    /// Hero.
    /// </summary>
    public static string tableName = "Hero";
    public int id { get; set; }
    public int goods_id { get; set; }
    public string heroName { get; set; }
    public string heroDescribe { get; set; }
    public string pic { get; set; }
    public string pic_dikuang { get; set; }
    public string heroModel { get; set; }
    /// <summary>
    /// Value 1 marks a hero that RoleMgr grants and equips when no save exists.
    /// </summary>
    public int starter { get; set; }
    /// <summary>
    /// RoleTalentMgr splits this in order. The mid at position 0 is the talent that starts at level
    /// 1.
    /// </summary>
    public string talents { get; set; }
    public int combat { get; set; }
    public int defense { get; set; }
    public int maxHP { get; set; }
    public int maxDefense { get; set; }
    public int hp { get; set; }
    public int maxCombat { get; set; }
}
