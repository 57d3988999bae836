/*
 * Keeps one AssetFile per path: Open reuses the cached file or creates one with the next id,
 * starting at 1, and calls onLoaded right away because the AssetFile constructor loads
 * synchronously; Close, called from AssetFile.UnLoad, drops the path from the cache.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 资源包管理：按路径打开资源包（从Resources读取），同一路径共用一个AssetFile。
/// </summary>
public class AssetFileMgr
{
    static AssetFileMgr instance;
    public static AssetFileMgr Instance { get { return instance; } }

    Dictionary<string, AssetFile> files = new Dictionary<string, AssetFile>();
    int nextId = 1;

    public AssetFileMgr()
    {
        instance = this;
        IsReady = true;
    }

    public bool IsReady { get; private set; }

    public AssetFile Open(string path, Action<AssetFile> onLoaded)
    {
        AssetFile file;
        if (!files.TryGetValue(path, out file))
        {
            file = new AssetFile(nextId++, path);
            files.Add(path, file);
        }
        if (onLoaded != null)
            onLoaded(file);
        return file;
    }

    public void Close(AssetFile file)
    {
        files.Remove(file.path);
    }
}
