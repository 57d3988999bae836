/// <summary>
/// 一条指引记录。
/// </summary>
public class StorageGuideData
{
    public int Value;
}
