/// <summary>
/// 英雄表。
/// </summary>
public class PlayerConfigAttr
{
    public static string tableName = "Hero";
    public int id { get; set; }
    public int goods_id { get; set; }
    public string heroName { get; set; }
    public string heroDescribe { get; set; }
    public string pic { get; set; }
    public string pic_dikuang { get; set; }
}
