/*
 * Keeps one string per key in PlayerPrefs, plus an optional time string under key plus _UpTime.
 * Load sets the key, so it must run before Save or the UpTime methods.
 */
using UnityEngine;

/// <summary>
/// 存储模型：一个字符串值（SaveValue）和更新时间，保存在PlayerPrefs里该键名下。
/// </summary>
public class StorageModel
{
    protected string key;
    public string SaveValue;

    public void Load(string key)
    {
        this.key = key;
        // A missing key loads as an empty string.
        SaveValue = PlayerPrefs.GetString(key, string.Empty);
    }

    public void Save()
    {
        PlayerPrefs.SetString(key, SaveValue);
    }

    public void SaveUpTime(string time)
    {
        PlayerPrefs.SetString(key + "_UpTime", time);
    }

    public string LoadUpTime()
    {
        return PlayerPrefs.GetString(key + "_UpTime", string.Empty);
    }
}
