/// <summary>
/// 天赋表：一个天赋（mid）每一级一行。
/// </summary>
public class TalentItem
{
    /// <summary>
    /// Table name; each row is one level of one talent, found by mid and level.
    /// </summary>
    public static string tableName = "Talent";
    public int id { get; set; }
    public int mid { get; set; }
    public int level { get; set; }
    public string add { get; set; }
    public string attr { get; set; }
    public string des { get; set; }
    public float impactValue { get; set; }
    public string pic { get; set; }
    /// <summary>
    /// RoleTalentMgr checks these skill-point and gold costs before an upgrade from this level.
    /// </summary>
    public int spcost { get; set; }
    public int upcost { get; set; }
    /// <summary>
    /// Read from a talent's level-1 row: the level the first talent must reach before this talent
    /// unlocks.
    /// </summary>
    public int unlockLv { get; set; }
}
