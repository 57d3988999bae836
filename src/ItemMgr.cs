/*
 * Keeps a count per item id and persists every change at once. The constructor parses the saved
 * string, and Save rewrites it whole after AddItem or UseItem.
 */
using System.Collections.Generic;

/// <summary>
/// 道具：每种道具的数量，保存在本地存储TFire_Item下（“id:数量;...”）。
/// </summary>
public class ItemMgr
{
    static ItemMgr instance;
    public static ItemMgr Instance { get { return instance; } }

    StorageModel model;
    Dictionary<int, int> items = new Dictionary<int, int>();

    public ItemMgr()
    {
        instance = this;
        model = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Item);
        // Empty entries are dropped, so an empty save loads no items. "3:5;7:2" loads 5 of item 3
        // and 2 of item 7.
        foreach (string pair in model.SaveValue.Split(';', System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split(':');
            items[int.Parse(kv[0])] = int.Parse(kv[1]);
        }
    }

    public int GetItemNum(int itemId)
    {
        int num;
        // An id that is not present leaves num at 0.
        items.TryGetValue(itemId, out num);
        return num;
    }

    public bool CanCostItem(int itemId, int num)
    {
        return GetItemNum(itemId) >= num;
    }

    public void AddItem(int itemId, int num)
    {
        items[itemId] = GetItemNum(itemId) + num;
        Save();
    }

    /// <summary>
    /// 消耗道具，最少剩0个。
    /// </summary>
    public void UseItem(int itemId, int num)
    {
        // Example: with 3 owned, using 5 leaves 0, not -2.
        items[itemId] = System.Math.Max(0, GetItemNum(itemId) - num);
        Save();
    }

    void Save()
    {
        List<string> pairs = new List<string>();
        foreach (var kv in items)
            pairs.Add(kv.Key + ":" + kv.Value);
        model.SaveValue = string.Join(";", pairs);
        model.Save();
    }
}
