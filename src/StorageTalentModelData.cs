/// <summary>
/// 英雄的一个天赋：天赋id（mid）和等级（0为未解锁）。
/// </summary>
public class StorageTalentModelData
{
    public int mid;
    public int level;
}
