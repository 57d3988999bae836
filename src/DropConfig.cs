/// <summary>
/// 掉落表：五个候选物品（类型、id、数量）。
/// </summary>
public class DropConfig
{
    /// <summary>
    /// Row of the DropConfig table holding five candidates, each a type, id and count triple;
    /// DropMgr picks one of them, and DataCenter binds the table by tableName.
    /// </summary>
    public static string tableName = "DropConfig";
    public int id { get; set; }
    public int type1 { get; set; }
    public int id1 { get; set; }
    public int num1 { get; set; }
    public int type2 { get; set; }
    public int id2 { get; set; }
    public int num2 { get; set; }
    public int type3 { get; set; }
    public int id3 { get; set; }
    public int num3 { get; set; }
    public int type4 { get; set; }
    public int id4 { get; set; }
    public int num4 { get; set; }
    public int type5 { get; set; }
    public int id5 { get; set; }
    public int num5 { get; set; }
}
