/*
 * Keeps guide records as a key-to-count map, stored in SaveValue as key:value pairs joined by
 * semicolons. The map is parsed on first access. Each AddLocalData rewrites the whole string and
 * saves, so records 3:1 and 7:2 become 3:1;7:2.
 */
using System.Collections.Generic;

/// <summary>
/// 指引记录：GuideRecordSaveTypes值到计数的表，每次修改都保存。
/// </summary>
public class StorageGuideDataModel : StorageModel
{
    Dictionary<int, StorageGuideData> datas;

    Dictionary<int, StorageGuideData> Datas
    {
        get
        {
            if (datas == null)
            {
                datas = new Dictionary<int, StorageGuideData>();
                // Parsed only once, so later changes to SaveValue made outside AddLocalData are
                // not read back.
                foreach (string pair in SaveValue.Split(';', System.StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split(':');
                    datas[int.Parse(kv[0])] = new StorageGuideData { Value = int.Parse(kv[1]) };
                }
            }
            return datas;
        }
    }

    /// <summary>
    /// 新建或覆盖一条记录。
    /// </summary>
    public void AddLocalData(int key, int value)
    {
        Datas[key] = new StorageGuideData { Value = value };
        List<string> pairs = new List<string>();
        foreach (var kv in Datas)
            pairs.Add(kv.Key + ":" + kv.Value.Value);
        SaveValue = string.Join(";", pairs);
        Save();
    }

    public StorageGuideData GetLocalData(int key)
    {
        StorageGuideData data;
        Datas.TryGetValue(key, out data);
        // Returns null when the key has no record.
        return data;
    }
}
