/*
 * Reads the stored score as an int and keeps a separate received flag in PlayerPrefs under key
 * plus _Receive.
 */
using UnityEngine;

/// <summary>
/// 清凉一夏积分记录：积分和是否已领奖。
/// </summary>
public class StorageCoolSummerRecordModel : StorageModel
{
    public int GetValue()
    {
        // An empty or unset value reads as 0.
        return string.IsNullOrEmpty(SaveValue) ? 0 : int.Parse(SaveValue);
    }

    public bool IsReceive()
    {
        return PlayerPrefs.GetInt(key + "_Receive", 0) == 1;
    }

    public void SetReceive()
    {
        PlayerPrefs.SetInt(key + "_Receive", 1);
    }
}
